$(function () {
    var l = abp.localization.getResource('adminpanel');
    adminpanel.namedList({
        area: 'UserManagement/Doctor',
        id: 'Doctor',
        service: gardenor.lims.adminpanel.doctor.doctor,
        updatePermission: 'Adminpanel.Doctor.Update',
        modalClass: 'PritavikUserModal',
        createModal: 'CreateDoctor',
        editModal: 'EditDoctor',
        columns: [
            { title: l('Doctors:UserName'), data: 'userName', orderable: false },
            { title: l('Doctors:Name'), data: 'name' },
            { title: l('Doctors:SurName'), data: 'surName' },
            { title: l('Doctors:MedicalLicenseNumber'), data: 'medicalLicenseNumber' }
        ]
    });
});
