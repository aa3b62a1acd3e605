// The doctor create and edit modals: before the form is sent, the chosen specialties, lab users and
// disclosure type go into the hidden JSON fields the page models read; the disclosure value is asked
// for only with a fee split.
(function () {
    if (window.doctorForm) {
        return;
    }
    window.doctorForm = true;
    $(document).on('change', 'input[name=financialDisclosureType]', function () {
        $('#financialDisclosureValueDiv').prop('hidden', this.value === '0');
    });
    document.addEventListener('submit', function (e) {
        var $form = $(e.target);
        if (!$form.find('#specialtiesValues').length) {
            return;
        }
        var links = function (select, key) {
            return JSON.stringify(($form.find(select).val() || []).map(function (id) { var link = {}; link[key] = id; return link; }));
        };
        $form.find('#specialtiesValues').val(links('#specialtiesIds', 'specialtyId'));
        $form.find('#pritavikUsersValues').val(links('#pritavikUsersIds', 'pritavikUserId'));
        $form.find('#financialDisclosureType').val($form.find('input[name=financialDisclosureType]:checked').val());
    }, true);
})();
