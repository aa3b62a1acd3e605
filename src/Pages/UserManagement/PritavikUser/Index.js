$(function () {
    var l = abp.localization.getResource('adminpanel');
    var page = function (path) { return abp.appPath + 'UserManagement/PritavikUser/' + path; };
    var createModal = new abp.ModalManager({ viewUrl: page('CreatePritavikUser'), modalClass: 'PritavikUserModal' });
    var editModal = new abp.ModalManager({ viewUrl: page('EditPritavikUser'), modalClass: 'PritavikUserModal' });
    var passwordModal = new abp.ModalManager({ viewUrl: page('ResetPasswordPritavikUser'), modalClass: 'PritavikUserPassword' });
    var branchRoleModal = new abp.ModalManager({ viewUrl: page('BranchRoleModal'), modalClass: 'PritavikUserBranchRoles' });

    var dataTable = $('#PritavikUsersTable').DataTable(abp.libs.datatables.normalizeConfiguration({
        serverSide: true,
        paging: true,
        searching: false,
        order: [[1, 'asc']],
        ajax: abp.libs.datatables.createAjax(gardenor.lims.adminpanel.pritavikUser.pritavikUser.getList, function () {
            return { roleName: $('#RoleName').val() || null, branchId: $('#BranchId').val() || null };
        }),
        columnDefs: [
            {
                title: l('Actions'),
                rowAction: {
                    items: [
                        {
                            text: l('Edit'),
                            visible: abp.auth.isGranted('Adminpanel.PritavikUser.Update'),
                            action: function (data) { editModal.open({ id: data.record.id }); }
                        },
                        {
                            text: l('PritavikUsers:ResetPassword'),
                            visible: abp.auth.isGranted('Adminpanel.PritavikUser.Update'),
                            action: function (data) { passwordModal.open({ userId: data.record.userId, userName: data.record.userName }); }
                        },
                        {
                            text: l('PritavikUsers:BranchRoles'),
                            visible: abp.auth.isGranted('Adminpanel.PritavikUser.AssignUserBranchRoles'),
                            action: function (data) { branchRoleModal.open({ userName: data.record.userName, pritavikUserId: data.record.userId }); }
                        }
                    ]
                }
            },
            { title: l('PritavikUsers:Create:UserName'), data: 'userName' },
            { title: l('PritavikUsers:Create:GivenName'), data: 'givenName' },
            { title: l('PritavikUsers:Create:LastName'), data: 'lastName' },
            { title: l('PritavikUsers:Create:Email'), data: 'email' }
        ]
    }));
    [createModal, editModal].forEach(function (modal) { modal.onResult(function () { dataTable.ajax.reload(); }); });
    $('.user-filter').change(function () { dataTable.ajax.reload(); });
    $('#NewPritavikUserButton').click(function (e) {
        e.preventDefault();
        createModal.open();
    });
});

// Saves a new password for a lab user's account.
abp.modals.PritavikUserPassword = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            gardenor.lims.adminpanel.pritavikUser.pritavikUser.resetPassword($form.serializeFormToObject().resetPassword).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.close();
            });
        });
    };
};

// Replaces a lab user's roles per branch with the ticked ones.
abp.modals.PritavikUserBranchRoles = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        $form.on('submit', function (e) {
            e.preventDefault();
            var roles = $form.find('.branch-role:checked').map(function () { return { branchId: $(this).data('branch'), roleName: $(this).data('role') }; }).get();
            abpExt.branchAuthority.userBranchRole.setUserBranchRoles($form.find('[name=PritavikUserId]').val(), roles).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.close();
            });
        });
    };
};
