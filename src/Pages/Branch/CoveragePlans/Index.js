// The branch's coverage plans: per provider, its plans with the ones linked to the branch ticked.
$(function () {
    var service = gardenor.lims.adminpanel.branch.branch;
    var branchId = $('#BranchId').val();
    var $plans = $('#Plans');
    var providerId = function () { var id = $('#InsuranceProviderId').val(); return id === 'null' ? null : id; };
    $('#InsuranceProviderId').change(function () {
        $plans.empty();
        if (providerId()) {
            service.getBranchProviderPlans(branchId, providerId()).then(function (plans) {
                plans.forEach(function (plan) {
                    $plans.append($('<div class="form-check">').append(
                        $('<input class="form-check-input plan" type="checkbox">').attr('id', 'plan-' + plan.id).val(plan.id).prop('checked', plan.linked),
                        $('<label class="form-check-label">').attr('for', 'plan-' + plan.id).text(plan.name)));
                });
            });
        }
    });
    $('#BranchCoveragePlansForm').on('submit', function (e) {
        e.preventDefault();
        service.linkCoveragePlans(branchId, {
            linkToAllPricePlans: $('#LinkToAllPricePlans').is(':checked'),
            insuranceProviderId: providerId(),
            coveragePlanIds: $plans.find('.plan:checked').map(function () { return this.value; }).get()
        }).then(function () {
            abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
        });
    });
});
