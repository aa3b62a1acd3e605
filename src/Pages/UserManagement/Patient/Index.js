$(function () {
    var l = abp.localization.getResource('adminpanel');
    adminpanel.namedList({
        area: 'UserManagement/Patient',
        id: 'Patient',
        service: gardenor.lims.adminpanel.patient.patient,
        updatePermission: 'Adminpanel.Patient.Update',
        modalClass: 'PritavikUserModal',
        createModal: 'CreatePatient',
        editModal: 'EditPatient',
        columns: [
            { title: l('Patients:Name'), data: 'name' },
            { title: l('Patients:SurName'), data: 'surName' },
            { title: l('Patients:PhoneNumber'), data: 'phoneNumber' },
            { title: l('Patients:Email'), data: 'email' }
        ]
    });
});
