$(function () {
    var l = abp.localization.getResource('adminpanel');
    var service = gardenor.lims.adminpanel.city.city;
    var parent = { countryId: $('#CountryId').val(), countryName: $('#CountryName').val(), stateId: $('#StateId').val(), stateName: $('#StateName').val() };
    var createModal = new abp.ModalManager({ viewUrl: abp.appPath + 'City/CreateModal', modalClass: 'CityCreate' });
    var editModal = new abp.ModalManager({ viewUrl: abp.appPath + 'City/EditModal', modalClass: 'CityEdit' });

    var dataTable = $('#CitiesTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [[1, 'asc']],
        ajax: abp.libs.datatables.createAjax(service.getList, function () {
            return { stateId: parent.stateId };
        }),
        columnDefs: [
            {
                title: l('Actions'),
                rowAction: {
                    items: [
                        {
                            text: l('Edit'),
                            visible: abp.auth.isGranted('Adminpanel.City.Update'),
                            action: function (data) { editModal.open({ id: data.record.id }); }
                        },
                        {
                            text: l('Regions'),
                            visible: abp.auth.isGranted('Adminpanel.Region'),
                            action: function (data) {
                                location.href = abp.appPath + 'Region?' + $.param({ CountryId: parent.countryId, CountryName: parent.countryName, StateId: parent.stateId, StateName: parent.stateName, CityId: data.record.id, CityName: data.record.name });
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

    $('#NewCityButton').click(function (e) {
        e.preventDefault();
        createModal.open(parent);
    });
});
