// The additional info widget: before its form is sent, each value is checked (required, the type's
// regex) and the values are put in the hidden AddionalInfo field as [{ additionalInfoTypeId, additionalInfoValue }].
(function () {
    if (window.additionalInfoWidget) {
        return;
    }
    window.additionalInfoWidget = true;
    document.addEventListener('submit', function (e) {
        var $widget = $(e.target).find('.additional-info-widget');
        if (!$widget.length) {
            return;
        }
        var values = [];
        var valid = true;
        $widget.find('.additional-info-value').each(function () {
            var $input = $(this);
            var value = $.trim($input.val());
            var regex = $input.data('regex');
            var ok = value ? !regex || new RegExp(regex).test(value) : !$input.prop('required');
            $input.toggleClass('is-invalid', !ok);
            valid = valid && ok;
            if (value) {
                values.push({ additionalInfoTypeId: $input.data('type-id'), additionalInfoValue: value });
            }
        });
        $(e.target).find('input[name="AddionalInfo"]').val(JSON.stringify(values));
        if (!valid) {
            e.preventDefault();
            e.stopPropagation();
        }
    }, true);
})();
