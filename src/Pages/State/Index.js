$(function () {
    var l = abp.localization.getResource('adminpanel');
    var service = gardenor.lims.adminpanel.state.state;
    var parent = { countryId: $('#CountryId').val(), countryName: $('#CountryName').val() };
    var createModal = new abp.ModalManager({ viewUrl: abp.appPath + 'State/CreateModal', modalClass: 'StateCreate' });
    var editModal = new abp.ModalManager({ viewUrl: abp.appPath + 'State/EditModal', modalClass: 'StateEdit' });

    var dataTable = $('#StatesTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [[1, 'asc']],
        ajax: abp.libs.datatables.createAjax(service.getList, function () {
            return { countryId: parent.countryId };
        }),
        columnDefs: [
            {
                title: l('Actions'),
                rowAction: {
                    items: [
                        {
                            text: l('Edit'),
                            visible: abp.auth.isGranted('Adminpanel.State.Update'),
                            action: function (data) { editModal.open({ id: data.record.id }); }
                        },
                        {
                            text: l('Cities'),
                            visible: abp.auth.isGranted('Adminpanel.City'),
                            action: function (data) {
                                location.href = abp.appPath + 'City?' + $.param({ CountryId: parent.countryId, CountryName: parent.countryName, StateId: data.record.id, StateName: data.record.name });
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

    $('#NewStateButton').click(function (e) {
        e.preventDefault();
        createModal.open(parent);
    });
});
