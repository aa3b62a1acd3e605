$(function () {
    adminpanel.namedList({
        area: 'ReferringFacility',
        service: gardenor.lims.adminpanel.referringFacility.referringFacility,
        updatePermission: 'Adminpanel.ReferringFacility.Update'
    });
});
