$(function () {
    adminpanel.namedList({
        area: 'ProviderCategory',
        service: gardenor.lims.adminpanel.providerCategory.providerCategory,
        createModal: 'CreateEditModal',
        editModal: 'CreateEditModal'
    });
});
