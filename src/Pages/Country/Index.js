$(function () {
    var l = abp.localization.getResource('adminpanel');
    adminpanel.namedList({
        area: 'Country',
        service: gardenor.lims.adminpanel.country.country,
        updatePermission: 'Adminpanel.Country.Update',
        actions: [adminpanel.childPage('State', l('States'), 'Adminpanel.State', 'Country')]
    });
});
