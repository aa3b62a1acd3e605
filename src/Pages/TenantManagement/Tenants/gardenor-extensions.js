// The tenants page: the tenants, listed by the tenant management service.
$(function () {
    var l = abp.localization.getResource('adminpanel');
    $('#TenantsTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [],
        ajax: abp.libs.datatables.createAjax(volo.abp.tenantManagement.tenant.getList),
        columnDefs: [{ title: l('Name'), data: 'name', orderable: false }]
    }));
});
