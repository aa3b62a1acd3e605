// The create and edit modals of lab users, doctors and patients: the chosen photo, signature and
// documents are listed (with the edit modal's current files), removing one marks it, the password can be
// shown, and the form is posted with its files to the page; an error (a taken user name, a weak
// password) is shown and the modal stays open.
abp.modals.PritavikUserModal = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        var l = abp.localization.getResource('adminpanel');
        var files = gardenor.lims.filemanagement.files.files;
        var link = function ($a, name, url) { $a.text(name || '').attr('href', url || null); };
        [['#UserPhoto, #UserPhotoFile', '#userPhotoName', '#removeUserPhotoButton', '#userPhotoDeleted'],
            ['#SignatureImage, #UserSignatureImageFile', '#signatureImageName', '#removeSignatureImageButton', '#signatureImageDeleted']].forEach(function (image) {
            var $input = $form.find(image[0]);
            $input.change(function () { link($form.find(image[1]), this.files.length ? this.files[0].name : ''); });
            $form.find(image[2]).click(function () {
                $input.val('');
                link($form.find(image[1]));
                $form.find(image[3]).val('true');
            });
        });

        // Documents: the kept ones (the edit modal's attachmentIds) and the newly chosen ones.
        var $documents = $form.find('#DocumentsTable');
        var $kept = $form.find('#attachmentIds');
        var showDocuments = function () {
            $documents.empty();
            ($kept.val() ? $kept.val().split(',') : []).forEach(function (id) {
                var $row = $('<tr><td><a target="_blank"></a></td><td><button type="button" class="btn btn-danger btn-sm"><i class="fa fa-trash"></i></button></td></tr>').appendTo($documents);
                files.get(id).then(function (file) { link($row.find('a'), file.originalName, file.url); });
                $row.find('button').click(function () {
                    $kept.val($kept.val().split(',').filter(function (kept) { return kept !== id; }).join(','));
                    showDocuments();
                });
            });
            $.each($form.find('.files').prop('files') || [], function (i, file) {
                $('<tr><td></td><td>' + l('New') + '</td></tr>').appendTo($documents).find('td:first').text(file.name);
            });
        };
        $form.find('.files').change(showDocuments);
        showDocuments();
        $form.find('#PasswordVisibilityButton').click(function () {
            var $password = $(this).siblings('input');
            $password.attr('type', $password.attr('type') === 'password' ? 'text' : 'password');
        });

        $form.on('submit', function (e) {
            e.preventDefault();
            abp.ajax({ url: $form.attr('action') || modalManager.getArgs().viewUrl, data: new FormData($form[0]), processData: false, contentType: false, dataType: 'text' }).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
