$(function () {
    var l = abp.localization.getResource('adminpanel');
    var service = gardenor.lims.adminpanel.mainPriceListService.mainPriceListService;
    var mainPriceListId = $('#mainPriceListId').val();
    var addModal = new abp.ModalManager({ viewUrl: abp.appPath + 'MainPriceListService/CreateServiceModal', modalClass: 'MainPriceListServiceModal' });
    var priceModal = new abp.ModalManager({ viewUrl: abp.appPath + 'MainPriceListService/EditServicePriceModal', modalClass: 'MainPriceListServiceModal' });
    var uploadModal = new abp.ModalManager({ viewUrl: abp.appPath + 'MainPriceListService/Upload', modalClass: 'MainPriceListServiceUpload' });
    var yesNo = function (value) { return value ? l('Yes') : l('No'); };

    var filters = function () { return adminpanel.filters({ mainPriceListId: mainPriceListId }); };

    var dataTable = $('#mainPriceListServicesTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [[2, 'asc']],
        ajax: abp.libs.datatables.createAjax(service.getList, filters),
        columnDefs: [
            {
                title: l('Actions'),
                rowAction: {
                    items: [{
                        text: l('MainPriceList:Service:EditPrice'),
                        visible: abp.auth.isGranted('Adminpanel.MainPriceListService.UpdateServicePrice'),
                        action: function (data) { priceModal.open({ id: data.record.id }); }
                    }]
                }
            },
            { title: l('MainPriceList:Service:Code'), data: 'code' },
            { title: l('MainPriceList:Service:Name'), data: 'serviceName' },
            { title: l('MainPriceList:Service:HISCode'), data: 'hisCode' },
            { title: l('MainPriceList:Service:Price'), data: 'price' },
            { title: l('MainPriceList:Service:ServiceType'), data: 'flags.serviceType', render: function (value) { return l('Enum:ServiceType:' + value); } },
            { title: l('MainPriceList:Service:IsActive'), data: 'flags.isActive', render: yesNo }
        ]
    }));

    addModal.onResult(function () { dataTable.ajax.reload(); });
    priceModal.onResult(function () { dataTable.ajax.reload(); });
    uploadModal.onResult(function () { dataTable.ajax.reload(); });
    $('#btnSearch').click(function () { dataTable.ajax.reload(); });
    $('#btnClear').click(function () {
        $('.search-filter').val('');
        dataTable.ajax.reload();
    });
    $('#addService').click(function (e) {
        e.preventDefault();
        addModal.open({ mainPriceListId: mainPriceListId });
    });
    $('#import').click(function (e) {
        e.preventDefault();
        uploadModal.open();
    });
    // The filtered rows as a spreadsheet download.
    $('#export').click(function (e) {
        e.preventDefault();
        fetch(abp.appPath + 'api/app/main-price-list-service/export', {
            method: 'POST',
            headers: { 'Content-Type': 'application/json' },
            body: JSON.stringify({ input: filters() })
        }).then(function (response) { return response.blob(); }).then(function (blob) {
            var link = document.createElement('a');
            link.href = URL.createObjectURL(blob);
            link.download = $('#mainPriceListName').val() + '.xlsx';
            link.click();
        });
    });
});
