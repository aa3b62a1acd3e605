$(function () {
    var l = abp.localization.getResource('adminpanel');
    var provider = { InsuranceProviderId: $('#InsuranceProviderId').val(), InsuranceProviderName: $('#InsuranceProviderName').val() };
    var uploadModal = new abp.ModalManager({ viewUrl: abp.appPath + 'CoveragePlan/Upload' });
    var table = adminpanel.namedList({
        area: 'CoveragePlan',
        service: gardenor.lims.adminpanel.coveragePlan.coveragePlan,
        input: function () { return { insuranceProviderId: provider.InsuranceProviderId }; },
        pages: true,
        createModal: 'Create?ProviderId=' + provider.InsuranceProviderId,
        editModal: 'Edit',
        actions: [
            {
                text: l('Services'),
                visible: abp.auth.isGranted('Adminpanel.CoveragePlan.ManageCoveragePlanServices'),
                action: function (data) {
                    location.href = abp.appPath + 'CoveragePlan/Services?' + $.param($.extend({ CoveragePlanId: data.record.id, CoveragePlanName: data.record.name }, provider));
                }
            },
            {
                text: l('Logs'),
                visible: abp.auth.isGranted('Adminpanel.CoveragePlan.ViewLogs'),
                action: function (data) { location.href = abp.appPath + 'CoveragePlan/CoveragePlanLogs?' + $.param({ Id: data.record.id, Name: data.record.name }); }
            }
        ]
    });
    uploadModal.onResult(function () { table.ajax.reload(); });
    $('#UploadCoveragePlanButton').click(function (e) {
        e.preventDefault();
        uploadModal.open();
    });
});
