$(function () {
    var l = abp.localization.getResource('adminpanel');
    var priceChangeModal = new abp.ModalManager({ viewUrl: abp.appPath + 'MainPriceList/ApplyPriceChangeModal', modalClass: 'ApplyPriceChange' });
    adminpanel.namedList({
        area: 'MainPriceList',
        service: gardenor.lims.adminpanel.mainPriceList.mainPriceList,
        updatePermission: 'Adminpanel.MainPriceList.Update',
        actions: [
            adminpanel.childPage('MainPriceListService', l('Services'), null, 'MainPriceList'),
            {
                text: l('MainPriceList:ApplyPriceChange'),
                visible: abp.auth.isGranted('Adminpanel.MainPriceList.ApplyPriceChange'),
                action: function (data) { priceChangeModal.open({ Id: data.record.id, Name: data.record.name }); }
            },
            adminpanel.childPage('MainPriceList/MainPriceListLogs', l('Logs'), 'Adminpanel.MainPriceList.ViewLogs', '')
        ]
    });
});
