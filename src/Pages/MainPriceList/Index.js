$(function () {
    var l = abp.localization.getResource('adminpanel');
    var priceChangeModal = new abp.ModalManager({ viewUrl: abp.appPath + 'MainPriceList/ApplyPriceChangeModal', modalClass: 'ApplyPriceChange' });
    var byIdAndName = function (data) { return { Id: data.record.id, Name: data.record.name }; };
    adminpanel.namedList({
        area: 'MainPriceList',
        service: gardenor.lims.adminpanel.mainPriceList.mainPriceList,
        updatePermission: 'Adminpanel.MainPriceList.Update',
        actions: [
            {
                text: l('Services'),
                action: function (data) {
                    location.href = abp.appPath + 'MainPriceListService?' + $.param({ MainPriceListId: data.record.id, MainPriceListName: data.record.name });
                }
            },
            {
                text: l('MainPriceList:ApplyPriceChange'),
                visible: abp.auth.isGranted('Adminpanel.MainPriceList.ApplyPriceChange'),
                action: function (data) { priceChangeModal.open(byIdAndName(data)); }
            },
            {
                text: l('Logs'),
                visible: abp.auth.isGranted('Adminpanel.MainPriceList.ViewLogs'),
                action: function (data) { location.href = abp.appPath + 'MainPriceList/MainPriceListLogs?' + $.param(byIdAndName(data)); }
            }
        ]
    });
});
