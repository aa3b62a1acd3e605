$(function () {
    var l = abp.localization.getResource('adminpanel');
    var service = gardenor.lims.adminpanel.region.region;
    var parent = { countryId: $('#CountryId').val(), countryName: $('#CountryName').val(), stateId: $('#StateId').val(), stateName: $('#StateName').val(), cityId: $('#CityId').val(), cityName: $('#CityName').val() };
    var createModal = new abp.ModalManager({ viewUrl: abp.appPath + 'Region/CreateModal', modalClass: 'RegionCreate' });
    var editModal = new abp.ModalManager({ viewUrl: abp.appPath + 'Region/EditModal', modalClass: 'RegionEdit' });

    var dataTable = $('#RegionsTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [[1, 'asc']],
        ajax: abp.libs.datatables.createAjax(service.getList, function () {
            return { cityId: parent.cityId };
        }),
        columnDefs: [
            {
                title: l('Actions'),
                rowAction: {
                    items: [
                        {
                            text: l('Edit'),
                            visible: abp.auth.isGranted('Adminpanel.Region.Update'),
                            action: function (data) { editModal.open({ id: data.record.id }); }
                        }
                    ]
                }
            },
            { title: l('Name'), data: 'name' }
        ]
    }));

    createModal.onResult(function () { dataTable.ajax.reload(); });
    editModal.onResult(function () { dataTable.ajax.reload(); });

    $('#NewRegionButton').click(function (e) {
        e.preventDefault();
        createModal.open(parent);
    });
});
