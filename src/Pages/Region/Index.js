$(function () {
    var parent = Object.fromEntries(new URLSearchParams(location.search));
    adminpanel.namedList({
        area: 'Region',
        service: gardenor.lims.adminpanel.region.region,
        updatePermission: 'Adminpanel.Region.Update',
        parent: parent
    });
});
