// Saves the coverage plan create and edit pages, then goes back to the provider's plans.
$(function () {
    var $form = $('#CoveragePlanForm');
    $form.on('submit', function (e) {
        e.preventDefault();
        var input = $form.serializeFormToObject();
        var plan = input.coveragePlan;
        plan.branchIds = plan.branchIds || [];
        var service = gardenor.lims.adminpanel.coveragePlan.coveragePlan;
        (input.id ? service.update(input.id, plan) : service.create(plan)).then(function () {
            abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
            location.href = document.referrer || abp.appPath + 'InsuranceProvider';
        });
    });
});
