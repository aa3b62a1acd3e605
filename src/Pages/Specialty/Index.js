$(function () {
    adminpanel.namedList({
        area: 'Specialty',
        service: gardenor.lims.adminpanel.specialty.specialty,
        updatePermission: 'Adminpanel.Specialty.Update'
    });
});
