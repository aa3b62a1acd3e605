// The coverage plan service create and edit modals: the patient's and the insurance's shares add up
// to the service price, each price kept in step with its percentage; the refundable percentage is
// open only when Refundable is ticked. Saved through the coverage plan service proxy.
abp.modals.CoveragePlanServiceEdit = function () {
    this.initModal = function (modalManager) {
        var $form = modalManager.getForm();
        var field = function (id) { return $form.find('#' + id); };
        var number = function (id) { return parseFloat(field(id).val()) || 0; };
        var round = function (value) { return Math.round(value * 100) / 100; };
        // Sets one share from its price or percentage, and the other share from what remains.
        var split = function (share, other, fromPercentage) {
            var total = number('servicePrice');
            var price = fromPercentage ? round(total * number(share + 'Percentage') / 100) : number(share + 'Price');
            var percentage = total ? round(price * 100 / total) : 0;
            field(share + 'Price').val(price);
            field(share + 'Percentage').val(percentage);
            field(other + 'Price').val(round(total - price));
            field(other + 'Percentage').val(round(100 - percentage));
        };
        field('patientPrice').on('input', function () { split('patient', 'insuranceCoverage', false); });
        field('patientPercentage').on('input', function () { split('patient', 'insuranceCoverage', true); });
        field('insuranceCoveragePrice').on('input', function () { split('insuranceCoverage', 'patient', false); });
        field('insuranceCoveragePercentage').on('input', function () { split('insuranceCoverage', 'patient', true); });
        field('servicePrice').on('input', function () { split('patient', 'insuranceCoverage', true); });
        field('refundable').change(function () {
            field('refundablePercentage').prop('disabled', !this.checked);
        }).change();

        $form.on('submit', function (e) {
            e.preventDefault();
            var input = $form.serializeFormToObject();
            // A read-only service price is disabled and so not serialized; it goes back as shown.
            input.service.servicePrice = field('servicePrice').val();
            var service = gardenor.lims.adminpanel.coveragePlanService.coveragePlanService;
            (input.coveragePlanServiceId ? service.update(input.coveragePlanServiceId, input.service) : service.create(input.coveragePlanId, input.service)).then(function () {
                abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
                modalManager.setResult();
                modalManager.close();
            });
        });
    };
};
