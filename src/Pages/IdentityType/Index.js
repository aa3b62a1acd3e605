$(function () {
    adminpanel.namedList({
        area: 'IdentityType',
        service: gardenor.lims.adminpanel.identityType.identityType,
        createModal: 'CreateEditModal',
        editModal: 'CreateEditModal'
    });
});
