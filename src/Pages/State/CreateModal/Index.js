abp.modals.StateCreate = function () {
    this.initModal = function (modalManager) {
        var service = gardenor.lims.adminpanel.state.state;
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            service.create($form.serializeFormToObject().state).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
