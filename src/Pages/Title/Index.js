$(function () {
    adminpanel.namedList({
        area: 'Title',
        service: gardenor.lims.adminpanel.title.title,
        updatePermission: 'Adminpanel.Title.Update'
    });
});
