$(function () {
    var l = abp.localization.getResource('adminpanel');
    adminpanel.namedList({
        area: 'Announcement',
        service: gardenor.lims.adminpanel.announcement.announcement,
        updatePermission: 'Adminpanel.Announcement.Update',
        modalClass: null,
        columns: [
            { title: l('Title'), data: 'title' },
            { title: l('Description'), data: 'description', orderable: false },
            {
                title: l('Image'),
                data: 'imageUrl',
                orderable: false,
                render: function (url) { return url ? $('<img class="img-thumbnail" style="max-height:80px">').attr('src', url)[0].outerHTML : ''; }
            }
        ]
    });
});
