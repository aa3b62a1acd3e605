$(function () {
    adminpanel.namedList({
        area: 'PatientLocation',
        service: gardenor.lims.adminpanel.patientLocation.patientLocation,
        createModal: 'CreateEditModal',
        editModal: 'CreateEditModal'
    });
});
