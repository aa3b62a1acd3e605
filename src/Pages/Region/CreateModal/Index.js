abp.modals.RegionCreate = function () {
    this.initModal = function (modalManager) {
        var service = gardenor.lims.adminpanel.region.region;
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            service.create($form.serializeFormToObject().region).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
