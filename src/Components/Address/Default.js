// The address widget: choosing a country, state or city reloads the lists below it; before its form
// is sent, the form's Address field gets { regionId, addressLine }.
(function () {
    if (window.addressWidget) {
        return;
    }
    window.addressWidget = true;
    var geography = gardenor.lims.adminpanel;
    var children = {
        country: ['state', function (id) { return geography.state.state.getStatesSelectTwoListByCountryId(id); }],
        state: ['city', function (id) { return geography.city.city.getCitiesSelectTwoListByStateId(id); }],
        city: ['region', function (id) { return geography.region.region.getRegionsSelectTwoListByCityId(id); }]
    };
    var clear = function ($widget, level) {
        for (var child = children[level]; child; child = children[child[0]]) {
            $widget.find('.address-' + child[0]).find('option[value!=""]').remove();
        }
    };
    $(document).on('change', '.address-widget select', function () {
        var $widget = $(this).closest('.address-widget');
        var level = this.className.match(/address-(\w+)/)[1];
        var child = children[level];
        clear($widget, level);
        if (child && this.value) {
            child[1](this.value).then(function (items) {
                var $select = $widget.find('.address-' + child[0]);
                items.forEach(function (item) { $select.append($('<option>').val(item.id).text(item.text)); });
            });
        }
    });
    document.addEventListener('submit', function (e) {
        var $form = $(e.target);
        if ($form.find('.address-widget').length) {
            $form.find('input[name="Address"]').val(JSON.stringify({
                regionId: $form.find('.address-region').val() || null,
                addressLine: $form.find('input[name$="AddressLine"]').val() || null
            }));
        }
    }, true);
})();
