$(function () {
    var l = abp.localization.getResource('adminpanel');
    var service = gardenor.lims.adminpanel.country.country;
    var createModal = new abp.ModalManager({ viewUrl: abp.appPath + 'Country/CreateModal', modalClass: 'CountryCreate' });
    var editModal = new abp.ModalManager({ viewUrl: abp.appPath + 'Country/EditModal', modalClass: 'CountryEdit' });

    var dataTable = $('#CountriesTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [[1, 'asc']],
        ajax: abp.libs.datatables.createAjax(service.getList),
        columnDefs: [
            {
                title: l('Actions'),
                rowAction: {
                    items: [
                        {
                            text: l('Edit'),
                            visible: abp.auth.isGranted('Adminpanel.Country.Update'),
                            action: function (data) { editModal.open({ id: data.record.id }); }
                        },
                        {
                            text: l('States'),
                            visible: abp.auth.isGranted('Adminpanel.State'),
                            action: function (data) {
                                location.href = abp.appPath + 'State?' + $.param({ CountryId: data.record.id, CountryName: data.record.name });
                            }
                        }
                    ]
                }
            },
            { title: l('Name'), data: 'name' }
        ]
    }));

    createModal.onResult(function () { dataTable.ajax.reload(); });
    editModal.onResult(function () { dataTable.ajax.reload(); });

    $('#NewCountryButton').click(function (e) {
        e.preventDefault();
        createModal.open();
    });
});
