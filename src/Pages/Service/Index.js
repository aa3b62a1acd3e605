$(function () {
    var l = abp.localization.getResource('adminpanel');
    var service = gardenor.lims.adminpanel.service.serviceService;
    var createModal = new abp.ModalManager({ viewUrl: abp.appPath + 'Service/CreateModal', modalClass: 'ServiceModal' });
    var editModal = new abp.ModalManager({ viewUrl: abp.appPath + 'Service/EditModal', modalClass: 'ServiceModal' });
    var yesNo = function (value) { return value ? l('Yes') : l('No'); };

    var dataTable = $('#servicesTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [[2, 'asc']],
        ajax: abp.libs.datatables.createAjax(service.getList, function () { return adminpanel.filters(); }),
        columnDefs: [
            {
                title: l('Actions'),
                rowAction: {
                    items: [
                        {
                            text: l('Edit'),
                            visible: abp.auth.isGranted('Adminpanel.Service.Update'),
                            action: function (data) { editModal.open({ id: data.record.id }); }
                        },
                        {
                            text: l('Service:Questions'),
                            action: function (data) { location.href = abp.appPath + 'Service/ShowQuestions?ServiceId=' + data.record.id; }
                        }
                    ]
                }
            },
            { title: l('Service:Code'), data: 'code' },
            { title: l('Service:Name'), data: 'name' },
            { title: l('Service:HISCode'), data: 'hisCode' },
            { title: l('Service:ServiceType'), data: 'flags.serviceType', render: function (value) { return l('Enum:ServiceType:' + value); } },
            { title: l('Service:IsActive'), data: 'flags.isActive', render: yesNo },
            { title: l('Service:IsProfile'), data: 'flags.isProfile', render: yesNo }
        ]
    }));

    createModal.onResult(function () { dataTable.ajax.reload(); });
    editModal.onResult(function () { dataTable.ajax.reload(); });
    $('#btnSearch').click(function () { dataTable.ajax.reload(); });
    $('#btnClear').click(function () {
        $('.search-filter').val('');
        dataTable.ajax.reload();
    });
    $('#createService').click(function (e) {
        e.preventDefault();
        createModal.open();
    });
});
