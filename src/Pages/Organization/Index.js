$(function () {
    var l = abp.localization.getResource('adminpanel');
    adminpanel.namedList({
        area: 'Organization',
        pages: true,
        createModal: 'CreateEdit',
        editModal: 'CreateEdit',
        service: gardenor.lims.adminpanel.organization.organization,
        columns: [
            { title: l('Name'), data: 'name' },
            { title: l('Type'), data: 'type', render: function (value) { return l('OrganizationType:' + value); } }
        ]
    });
});
