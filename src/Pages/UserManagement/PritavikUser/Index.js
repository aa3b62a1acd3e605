$(function () {
    var l = abp.localization.getResource('adminpanel');
    var page = function (path) { return abp.appPath + 'UserManagement/PritavikUser/' + path; };
    var passwordModal = new abp.ModalManager({ viewUrl: page('ResetPasswordPritavikUser'), modalClass: 'PritavikUserPassword' });
    var branchRoleModal = new abp.ModalManager({ viewUrl: page('BranchRoleModal'), modalClass: 'PritavikUserBranchRoles' });
    var dataTable = adminpanel.namedList({
        area: 'UserManagement/PritavikUser',
        id: 'PritavikUser',
        service: gardenor.lims.adminpanel.pritavikUser.pritavikUser,
        updatePermission: 'Adminpanel.PritavikUser.Update',
        modalClass: 'PritavikUserModal',
        createModal: 'CreatePritavikUser',
        editModal: 'EditPritavikUser',
        input: function () { return adminpanel.filters(); },
        actions: [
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
        ],
        columns: [
            { title: l('PritavikUsers:Create:UserName'), data: 'userName' },
            { title: l('PritavikUsers:Create:GivenName'), data: 'givenName' },
            { title: l('PritavikUsers:Create:LastName'), data: 'lastName' },
            { title: l('PritavikUsers:Create:Email'), data: 'email' }
        ]
    });
    $('.search-filter').change(function () { dataTable.ajax.reload(); });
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
