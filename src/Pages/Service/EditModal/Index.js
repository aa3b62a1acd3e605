// Saves the service create and edit modals: the chosen questions become ServiceQuestions.
abp.modals.ServiceModal = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.find('#Service_Flags_IsProfile').change(function () {
            $form.find('#ChildServices').toggle(this.checked);
        }).change();
        $form.on('submit', function (e) {
            e.preventDefault();
            var input = $form.serializeFormToObject();
            input.service.serviceQuestions = (input.questionIds || []).map(function (id) { return { questionId: id }; });
            var service = gardenor.lims.adminpanel.service.serviceService;
            (input.id ? service.update(input.id, input.service) : service.create(input.service)).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
