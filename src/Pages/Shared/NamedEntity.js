// The module's page helpers for its configuration lists (currencies, titles, tags, ...): a list page
// fills its table from the service's getList and opens the create and edit modals or pages; their
// form (fields named Area.Field, an Id when editing) is saved through the service's create or update.
var adminpanel = adminpanel || {};
(function () {
    var emptyId = '00000000-0000-0000-0000-000000000000';

    adminpanel.save = function (service, key, $form) {
        var input = $form.serializeFormToObject();
        var id = input.id && input.id !== emptyId ? input.id : null;
        return (id ? service.update(id, input[key]) : service.create(input[key])).then(function (result) {
            abp.notify.success(abp.localization.localize('SavedSuccessfully', 'adminpanel'));
            return result;
        });
    };

    // The page's filters (inputs and selects marked search-filter) by their ids, added to input; an
    // empty one is sent as null.
    adminpanel.filters = function (input) {
        input = input || {};
        $('.search-filter').each(function () {
            input[this.id] = $(this).val() === '' ? null : $(this).val();
        });
        return input;
    };

    abp.modals.NamedEntity = function () {
        this.initModal = function (modalManager) {
            var options = modalManager.getArgs();
            var $form = modalManager.getForm();
            $form.on('submit', function (e) {
                e.preventDefault();
                adminpanel.save(options.service, options.key, $form).then(function () {
                    modalManager.setResult();
                    modalManager.close();
                });
            });
        };
    };

    // A form page (not a modal) saves the same way, then goes back to its list (else the page it came from).
    adminpanel.namedForm = function (form, service, key, listUrl) {
        var $form = $(form);
        $form.on('submit', function (e) {
            e.preventDefault();
            adminpanel.save(service, key, $form).then(function () { location.href = listUrl ? abp.appPath + listUrl : document.referrer; });
        });
    };

    // A row action that opens a child page (the states of a country, a record's logs) with the
    // parent's ids and names and the row's as <key>Id and <key>Name in the query string; with no
    // permission it is always shown.
    adminpanel.childPage = function (page, text, permission, key, parent) {
        return {
            text: text,
            visible: !permission || abp.auth.isGranted(permission),
            action: function (data) {
                var args = $.extend({}, parent);
                args[key + 'Id'] = data.record.id;
                args[key + 'Name'] = data.record.name;
                location.href = abp.appPath + page + '?' + $.param(args);
            }
        };
    };

    // options: area (folder, form key, #<Area>Table, #New<Area>Button), service, updatePermission,
    // columns (default the name), createModal and editModal (page names, default CreateModal and
    // EditModal) with their modalClass (default NamedEntity; null for a form posted to the page) or,
    // with pages, form pages of those names; actions, more row actions; input, the list's filters;
    // parent, a child list's parent (its ids and names: the list's filter, the create modal's
    // arguments); editArgs, the edit modal's arguments from a row (default its id); id, the table's
    // and button's name where it is not the area.
    adminpanel.namedList = function (options) {
        var l = abp.localization.getResource('adminpanel');
        function opener(page) {
            if (options.pages) {
                return { open: function (args) { location.href = abp.appPath + options.area + '/' + page + (args ? '?' + $.param(args) : ''); }, onResult: $.noop };
            }
            return new abp.ModalManager({
                viewUrl: abp.appPath + options.area + '/' + page,
                modalClass: options.modalClass === undefined ? 'NamedEntity' : options.modalClass,
                service: options.service,
                key: abp.utils.toCamelCase(options.area)
            });
        }
        var createModal = opener(options.createModal || 'CreateModal');
        var editModal = opener(options.editModal || 'EditModal');
        var dataTable = $('#' + (options.id || options.area) + 'Table').DataTable(abp.libs.datatables.normalizeConfiguration({
            serverSide: true,
            paging: true,
            searching: false,
            order: [[1, 'asc']],
            ajax: abp.libs.datatables.createAjax(options.service.getList, options.input || function () { return $.extend({}, options.parent); }),
            columnDefs: [
                {
                    title: l('Actions'),
                    rowAction: {
                        items: [{
                            text: l('Edit'),
                            visible: !options.updatePermission || abp.auth.isGranted(options.updatePermission),
                            action: function (data) { editModal.open(options.editArgs ? options.editArgs(data.record) : { id: data.record.id }); }
                        }].concat(options.actions || [])
                    }
                }
            ].concat(options.columns || [{ title: l('Name'), data: 'name' }])
        }));
        createModal.onResult(function () { dataTable.ajax.reload(); });
        editModal.onResult(function () { dataTable.ajax.reload(); });
        $('#New' + (options.id || options.area) + 'Button').click(function (e) {
            e.preventDefault();
            createModal.open(options.parent);
        });
        return dataTable;
    };
})();
