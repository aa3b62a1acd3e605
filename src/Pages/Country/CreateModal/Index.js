abp.modals.CountryCreate = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            gardenor.lims.adminpanel.country.country.create($form.serializeFormToObject().country).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
