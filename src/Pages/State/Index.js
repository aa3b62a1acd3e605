$(function () {
    var l = abp.localization.getResource('adminpanel');
    var parent = Object.fromEntries(new URLSearchParams(location.search));
    adminpanel.namedList({
        area: 'State',
        service: gardenor.lims.adminpanel.state.state,
        updatePermission: 'Adminpanel.State.Update',
        parent: parent,
        actions: [adminpanel.childPage('City', l('Cities'), 'Adminpanel.City', 'State', parent)]
    });
});
