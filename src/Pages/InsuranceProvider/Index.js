$(function () {
    var l = abp.localization.getResource('adminpanel');
    adminpanel.namedList({
        area: 'InsuranceProvider',
        service: gardenor.lims.adminpanel.insuranceProvider.insuranceProvider,
        updatePermission: 'Adminpanel.InsuranceProvider.Update',
        pages: true,
        createModal: 'Create',
        editModal: 'Edit',
        columns: [
            { title: l('Name'), data: 'name' },
            { title: l('InsuranceProvider:Category'), data: 'providerCategoryName', orderable: false },
            { title: l('InsuranceProvider:RequirementsForm'), data: 'linkedRequirementsForm.text', defaultContent: '', orderable: false }
        ],
        actions: [
            adminpanel.childPage('CoveragePlan', l('CoveragePlans'), 'Adminpanel.CoveragePlan', 'InsuranceProvider'),
            adminpanel.childPage('InsuranceProvider/Logs', l('Logs'), null, '')
        ]
    });
});
