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
            {
                text: l('CoveragePlans'),
                visible: abp.auth.isGranted('Adminpanel.CoveragePlan'),
                action: function (data) {
                    location.href = abp.appPath + 'CoveragePlan?' + $.param({ InsuranceProviderId: data.record.id, InsuranceProviderName: data.record.name });
                }
            },
            {
                text: l('Logs'),
                action: function (data) { location.href = abp.appPath + 'InsuranceProvider/Logs?' + $.param({ Id: data.record.id, Name: data.record.name }); }
            }
        ]
    });
});
