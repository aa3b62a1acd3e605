// The users page: the accounts, filtered by the chosen role.
$(function () {
    var l = abp.localization.getResource('adminpanel');
    var dataTable = $('#UsersTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [],
        ajax: abp.libs.datatables.createAjax(volo.abp.identity.identityUser.getList, function () {
            return { roleId: $('#RoleFilter').val() || null };
        }),
        columnDefs: [
            { title: l('PritavikUsers:Create:UserName'), data: 'userName', orderable: false },
            { title: l('PritavikUsers:Create:Email'), data: 'email', orderable: false },
            { title: l('PritavikUsers:Create:PhoneNumber'), data: 'phoneNumber', orderable: false }
        ]
    }));
    $('#RoleFilter').change(function () { dataTable.ajax.reload(); });
});
