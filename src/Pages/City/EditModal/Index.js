abp.modals.CityEdit = function () {
    this.initModal = function (modalManager) {
        var service = gardenor.lims.adminpanel.city.city;
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            var input = $form.serializeFormToObject();
            service.update(input.id, input.city).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
