// Saves the add-service modal (a new row of the list) and the edit-price modal (the row's price).
abp.modals.MainPriceListServiceModal = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            var input = $form.serializeFormToObject();
            var service = gardenor.lims.adminpanel.mainPriceListService.mainPriceListService;
            (input.id ? service.updateServicePrice(input.id, input.mainPriceListService.price) : service.create(input.mainPriceListService)).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
