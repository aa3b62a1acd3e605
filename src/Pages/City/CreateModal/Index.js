abp.modals.CityCreate = function () {
    this.initModal = function (modalManager) {
        var service = gardenor.lims.adminpanel.city.city;
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            service.create($form.serializeFormToObject().city).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
