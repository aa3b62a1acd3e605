// Saves the create and edit modals of an additional info type: its name and regex, and the radio
// chosen for each record kind (named <kind>Obligatoriness).
abp.modals.AdditionalInfoType = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            var input = $form.serializeFormToObject();
            var type = input.additionalInfoType;
            Object.keys(input).filter(function (key) { return /Obligatoriness$/.test(key); }).forEach(function (key) {
                type[key] = input[key];
            });
            var service = gardenor.lims.adminpanel.additionalInfoType.additionalInfoType;
            (input.id ? service.update(input.id, type) : service.create(type)).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
