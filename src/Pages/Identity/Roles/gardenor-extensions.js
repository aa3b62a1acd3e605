// The roles page: the roles, each with the action that opens which other roles' permissions it may change.
$(function () {
    var l = abp.localization.getResource('adminpanel');
    var modal = new abp.ModalManager({ viewUrl: abp.appPath + 'Identity/Roles/ChangesOnOtherRolePermissionsModal' });
    $('#RolesTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        paging: false,
        searching: false,
        order: [],
        ajax: function (requestData, callback) {
            volo.abp.identity.identityRole.getAllList().then(function (result) { callback({ data: result.items }); });
        },
        columnDefs: [
            {
                title: l('Actions'),
                rowAction: {
                    items: [{
                        text: l('Roles:ChangesOnOtherRolePermissions'),
                        action: function (data) { modal.open({ id: data.record.id, roleName: data.record.name }); }
                    }]
                }
            },
            { title: l('Name'), data: 'name' }
        ]
    }));
    modal.onResult(function () { abp.notify.success(l('SavedSuccessfully')); });
});
