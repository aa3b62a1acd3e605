$(function () {
    var l = abp.localization.getResource('adminpanel');
    var service = gardenor.lims.adminpanel.phlebotomist.phlebotomist;
    var createModal = new abp.ModalManager({ viewUrl: abp.appPath + 'Phlebotomist/CreateModal', modalClass: 'PhlebotomistCreate' });
    var dataTable = $('#PhlebotomistTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [[0, 'asc']],
        ajax: abp.libs.datatables.createAjax(service.getList),
        columnDefs: [
            { title: l('PritavikUsers:Create:UserName'), data: 'userName' },
            { title: l('PritavikUsers:Create:GivenName'), data: 'givenName' },
            { title: l('PritavikUsers:Create:LastName'), data: 'lastName' }
        ]
    }));
    createModal.onResult(function () { dataTable.ajax.reload(); });
    $('#NewPhlebotomistButton').click(function (e) {
        e.preventDefault();
        createModal.open();
    });
});

// Marks the chosen lab user as a phlebotomist.
abp.modals.PhlebotomistCreate = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            gardenor.lims.adminpanel.phlebotomist.phlebotomist.create($form.find('#UserId').val()).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
