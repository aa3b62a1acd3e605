$(function () {
    var l = abp.localization.getResource('adminpanel');
    var parent = Object.fromEntries(new URLSearchParams(location.search));
    adminpanel.namedList({
        area: 'City',
        service: gardenor.lims.adminpanel.city.city,
        updatePermission: 'Adminpanel.City.Update',
        parent: parent,
        actions: [adminpanel.childPage('Region', l('Regions'), 'Adminpanel.Region', 'City', parent)]
    });
});
