// The settings page: each group's form is saved through its app service (named by data-save); an
// empty choice is left out, a multiple choice goes as a comma-separated list (empty when nothing is chosen).
$(function () {
    $(document).on('submit', 'form[data-save]', function (e) {
        e.preventDefault();
        var $form = $(this);
        var input = $form.serializeFormToObject();
        Object.keys(input).forEach(function (name) {
            if (input[name] === '') {
                delete input[name];
            }
        });
        $form.find('select[multiple]').each(function () {
            input[abp.utils.toCamelCase(this.name)] = ($(this).val() || []).join(',');
        });
        var save = $form.data('save').split('.').reduce(function (owner, name) { return owner[name]; }, window);
        save(input).then(function () {
            abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
        });
    });
    // Registration: the default coverage plan is one of the default provider's plans.
    $(document).on('change', '#InsuranceProviderDefault', function () {
        var $plans = $('#CoveragePlanDefault');
        $plans.find('option[value!=""]').remove();
        if (this.value) {
            gardenor.lims.adminpanel.coveragePlan.coveragePlan.getCoveragePlansSelectTwoListByProviderId(this.value).then(function (plans) {
                plans.forEach(function (plan) { $plans.append($('<option>').val(plan.id).text(plan.text)); });
            });
        }
    });
});
