$(function () {
    var l = abp.localization.getResource('adminpanel');
    adminpanel.namedList({
        area: 'Currency',
        pages: true,
        createModal: 'CreateUpdate',
        editModal: 'CreateUpdate',
        service: gardenor.lims.adminpanel.currency.currency,
        columns: [
            { title: l('Name'), data: 'name' },
            { title: l('Code'), data: 'code' },
            { title: l('ExchangeRate'), data: 'exchangeRate', orderable: false },
            { title: l('IsActive'), data: 'isActive', render: function (value) { return value ? l('Yes') : l('No'); } },
            { title: l('IsDefault'), data: 'isDefault', render: function (value) { return value ? l('Yes') : l('No'); } }
        ]
    });
});
