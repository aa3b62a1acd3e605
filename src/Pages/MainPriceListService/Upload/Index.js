// The upload modal: shows the chosen file's name and posts the form (with or without a file) to the page;
// an error is shown and the modal stays open.
abp.modals.MainPriceListServiceUpload = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.find('#FormFile').change(function () {
            $form.find('#fileName').text(this.files.length ? this.files[0].name : '');
        });
        $form.on('submit', function (e) {
            e.preventDefault();
            abp.ajax({ url: $form.attr('action'), data: new FormData($form[0]), processData: false, contentType: false, dataType: 'text' }).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
