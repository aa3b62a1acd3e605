$(function () {
    var l = abp.localization.getResource('adminpanel');
    var planId = $('#CoveragePlanId').val();
    var createModal = new abp.ModalManager({ viewUrl: abp.appPath + 'CoveragePlan/Services/CreateModal', modalClass: 'CoveragePlanServiceEdit' });
    var editModal = new abp.ModalManager({ viewUrl: abp.appPath + 'CoveragePlan/Services/EditModal', modalClass: 'CoveragePlanServiceEdit' });
    var yesNo = function (value) { return value ? l('Yes') : l('No'); };
    var column = function (name, render) { return { title: l('CoveragePlan:Services:' + name), data: abp.utils.toCamelCase(name), render: render }; };

    var dataTable = $('#CoveragePlanServiceTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [[1, 'asc']],
        ajax: abp.libs.datatables.createAjax(gardenor.lims.adminpanel.coveragePlanService.coveragePlanService.getList, function () {
            return { coveragePlanId: planId };
        }),
        columnDefs: [
            {
                title: l('Actions'),
                rowAction: {
                    items: [{
                        text: l('Edit'),
                        action: function (data) { editModal.open({ coveragePlanServiceId: data.record.id, coveragePlanId: planId }); }
                    }]
                }
            },
            column('ServiceName'), column('ServicePrice'), column('PatientPrice'), column('PatientPercentage'),
            column('InsuranceCoveragePrice'), column('InsuranceCoveragePercentage'),
            column('Refundable', yesNo), column('Taxable', yesNo), column('Discountable', yesNo), column('PreAuthorization', yesNo)
        ]
    }));
    createModal.onResult(function () { dataTable.ajax.reload(); });
    editModal.onResult(function () { dataTable.ajax.reload(); });
    $('#NewCoveragePlanServiceButton').click(function (e) {
        e.preventDefault();
        createModal.open({ coveragePlanId: planId });
    });
});
