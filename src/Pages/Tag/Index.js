$(function () {
    adminpanel.namedList({
        area: 'Tag',
        service: gardenor.lims.adminpanel.tag.tag,
        updatePermission: 'Adminpanel.Tag.Update'
    });
});
