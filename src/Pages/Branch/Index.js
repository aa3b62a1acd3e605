$(function () {
    var l = abp.localization.getResource('adminpanel');
    var service = gardenor.lims.adminpanel.branch.branch;
    var page = function (path, permission) { return adminpanel.childPage('Branch/' + path, l('Branch:' + path), permission, 'Branch'); };
    adminpanel.namedList({
        area: 'Branch',
        service: service,
        updatePermission: 'Adminpanel.Branch.Update',
        actions: [
            page('CoveragePlans', 'Adminpanel.Branch.LinkToPricePlans'),
            page('HISLocations', 'Adminpanel.HISLocation'),
            page('TestingUnits', 'Adminpanel.TestingUnits')
        ]
    });
    // The edit modal offers the chosen provider's plans linked to the branch.
    $(document).on('change', '#Branch_InsuranceProviderId', function () {
        var $plans = $('#Branch_CoveragePlanId');
        $plans.find('option[value!=""]').remove();
        if ($(this).val()) {
            service.getBranchCoveragePlansSelectTwoListByProviderId($('#Branch_Id').val(), $(this).val()).then(function (plans) {
                plans.forEach(function (plan) { $plans.append($('<option>').val(plan.id).text(plan.text)); });
            });
        }
    });
});
