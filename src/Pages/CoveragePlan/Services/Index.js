$(function () {
    var l = abp.localization.getResource('adminpanel');
    var parent = { coveragePlanId: $('#CoveragePlanId').val() };
    var yesNo = function (value) { return value ? l('Yes') : l('No'); };
    var column = function (name, render) { return { title: l('CoveragePlan:Services:' + name), data: abp.utils.toCamelCase(name), render: render }; };
    adminpanel.namedList({
        area: 'CoveragePlan/Services',
        id: 'CoveragePlanService',
        service: gardenor.lims.adminpanel.coveragePlanService.coveragePlanService,
        modalClass: 'CoveragePlanServiceEdit',
        parent: parent,
        editArgs: function (record) { return { coveragePlanServiceId: record.id, coveragePlanId: parent.coveragePlanId }; },
        columns: [
            column('ServiceName'), column('ServicePrice'), column('PatientPrice'), column('PatientPercentage'),
            column('InsuranceCoveragePrice'), column('InsuranceCoveragePercentage'),
            column('Refundable', yesNo), column('Taxable', yesNo), column('Discountable', yesNo), column('PreAuthorization', yesNo)
        ]
    });
});
