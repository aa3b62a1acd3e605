abp.modals.CountryEdit = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            var input = $form.serializeFormToObject();
            gardenor.lims.adminpanel.country.country.update(input.id, input.country).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
