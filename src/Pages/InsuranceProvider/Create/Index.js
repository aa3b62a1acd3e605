// Saves the insurance provider create and edit pages, with the additional info the widget collected.
$(function () {
    var $form = $('#InsuranceProviderForm');
    $form.on('submit', function (e) {
        e.preventDefault();
        var input = $form.serializeFormToObject();
        input.insuranceProvider.additionalInfo = JSON.parse(input.addionalInfo || '[]');
        var service = gardenor.lims.adminpanel.insuranceProvider.insuranceProvider;
        (input.id ? service.update(input.id, input.insuranceProvider) : service.create(input.insuranceProvider)).then(function () {
            abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
            location.href = abp.appPath + 'InsuranceProvider';
        });
    });
});
