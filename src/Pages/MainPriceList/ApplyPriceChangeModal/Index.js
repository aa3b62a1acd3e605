abp.modals.ApplyPriceChange = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            var input = $form.serializeFormToObject();
            gardenor.lims.adminpanel.mainPriceList.mainPriceList.applyPriceChange(input.id, input.percentage).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
