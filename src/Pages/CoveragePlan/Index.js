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
            adminpanel.childPage('CoveragePlan/Services', l('Services'), 'Adminpanel.CoveragePlan.ManageCoveragePlanServices', 'CoveragePlan', provider),
            adminpanel.childPage('CoveragePlan/CoveragePlanLogs', l('Logs'), 'Adminpanel.CoveragePlan.ViewLogs', '')
        ]
    });
    uploadModal.onResult(function () { table.ajax.reload(); });
    $('#UploadCoveragePlanButton').click(function (e) {
        e.preventDefault();
        uploadModal.open();
    });
});
