$(function () {
    adminpanel.namedList({
        area: 'Nationality',
        service: gardenor.lims.adminpanel.nationality.nationality,
        createModal: 'CreateEditModal',
        editModal: 'CreateEditModal'
    });
});
