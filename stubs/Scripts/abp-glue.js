// Stand-in for ABP's client glue that npm does not serve: abp.message.error (SweetAlert2),
// abp.notify.success (a Bootstrap toast), $.fn.serializeFormToObject, abp.ModalManager and
// abp.libs.datatables.
(function ($) {
    abp.modals = abp.modals || {};

    abp.message.error = function (message, title) {
        return Swal.fire({ icon: 'error', title: title || '', text: message || '' });
    };

    abp.notify.success = function (message) {
        var $container = $('#abp-toasts');
        if (!$container.length) {
            $container = $('<div id="abp-toasts" class="toast-container position-fixed top-0 end-0 p-3"></div>').appendTo('body');
        }
        var $toast = $('<div class="toast align-items-center border-0 text-bg-success" role="alert"><div class="d-flex"><div class="toast-body"></div>' +
            '<button type="button" class="btn-close me-2 m-auto" data-bs-dismiss="toast"></button></div></div>');
        $toast.find('.toast-body').text(message);
        $container.append($toast);
        $toast.on('hidden.bs.toast', function () { $toast.remove(); });
        new bootstrap.Toast($toast[0]).show();
    };

    // Field names such as "Country.Name" become nested camelCase properties: { country: { name } }.
    $.fn.serializeFormToObject = function () {
        var data = {};
        var $form = this;
        this.find('input, select, textarea').each(function () {
            var $field = $(this);
            var name = $field.attr('name');
            if (!name || $field.is(':disabled') || name === '__RequestVerificationToken' || $field.attr('type') === 'file') {
                return;
            }
            var value;
            if ($field.attr('type') === 'checkbox') {
                value = $field.is(':checked');
            } else if ($field.attr('type') === 'radio') {
                if (!$field.is(':checked')) {
                    return;
                }
                value = $field.val();
            } else if ($field.attr('type') === 'hidden' && $form.find('input[type=checkbox][name="' + name + '"]').length) {
                return;
            } else {
                value = $field.val();
            }
            var path = name.split('.').map(abp.utils.toCamelCase);
            var target = data;
            for (var i = 0; i < path.length - 1; i++) {
                target = target[path[i]] = target[path[i]] || {};
            }
            target[path[path.length - 1]] = value;
        });
        return data;
    };

    // Loads a modal page (viewUrl) with the arguments as query string and shows its .modal. A modal
    // class (abp.modals[modalClass], defined by the modal's own script) gets initModal(manager);
    // a form marked data-ajax-form="true" is posted to its action by AJAX.
    abp.ModalManager = function (options) {
        var resultCallbacks = [];
        var $container = null;
        var $modal = null;
        var modalInstance = null;
        var manager = this;

        manager.open = function (args) {
            return $.get(options.viewUrl, args).then(function (html) {
                if ($container) {
                    $container.remove();
                }
                $container = $('<div class="abp-modal-container"></div>').appendTo('body');
                $container.html(html);
                $modal = $container.find('.modal').first();
                modalInstance = new bootstrap.Modal($modal[0]);
                $modal.on('hidden.bs.modal', function () {
                    $container && $container.remove();
                    $container = null;
                });
                var $form = manager.getForm();
                if ($form.attr('data-ajax-form') === 'true') {
                    $form.on('submit', function (e) {
                        e.preventDefault();
                        $.ajax({
                            url: $form.attr('action') || options.viewUrl,
                            type: 'POST',
                            data: new FormData($form[0]),
                            processData: false,
                            contentType: false
                        }).then(function () {
                            manager.setResult();
                            manager.close();
                        }, function (xhr) {
                            abp.message.error(xhr.responseJSON && xhr.responseJSON.error ? xhr.responseJSON.error.message : (xhr.statusText || 'Error'));
                        });
                    });
                }
                if (options.modalClass && abp.modals[options.modalClass]) {
                    var modalObject = new abp.modals[options.modalClass]();
                    modalObject.initModal(manager);
                }
                modalInstance.show();
            });
        };

        manager.onResult = function (callback) { resultCallbacks.push(callback); };
        manager.getForm = function () {
            return $container ? ($container.children('form').first().length ? $container.children('form').first() : $modal.find('form').first()) : $();
        };
        manager.getArgs = function () { return options; };
        manager.close = function () { modalInstance && modalInstance.hide(); };
        manager.setResult = function () {
            resultCallbacks.forEach(function (callback) { callback(); });
        };
    };

    abp.libs = abp.libs || {};
    abp.libs.datatables = {
        // Columns with a rowAction get a dropdown of their visible items; an item's action gets { record }.
        normalizeConfiguration: function (configuration) {
            if (configuration.columnDefs && !configuration.columns) {
                configuration.columns = configuration.columnDefs;
                delete configuration.columnDefs;
            }
            (configuration.columns || []).forEach(function (column) {
                if (!column.rowAction) {
                    return;
                }
                var items = column.rowAction.items || [];
                column.data = null;
                column.orderable = false;
                column.defaultContent = '';
                column.render = function (data, type, record) {
                    var visible = items.filter(function (item) {
                        return item.visible === undefined || (typeof item.visible === 'function' ? item.visible(record) : item.visible);
                    });
                    if (!visible.length) {
                        return '';
                    }
                    var html = '<div class="dropdown"><button class="btn btn-primary btn-sm dropdown-toggle" type="button" data-bs-toggle="dropdown">' +
                        '<i class="fa fa-cog"></i> ' + (column.rowAction.text || abp.localization.localize('Actions', 'adminpanel')) + '</button><ul class="dropdown-menu">';
                    visible.forEach(function (item) {
                        html += '<li><a class="dropdown-item" href="#" data-action-index="' + items.indexOf(item) + '">' + $('<span>').text(item.text).html() + '</a></li>';
                    });
                    return html + '</ul></div>';
                };
                column.createdCell = function (td, cellData, record) {
                    $(td).on('click', '[data-action-index]', function (e) {
                        e.preventDefault();
                        items[$(this).data('action-index')].action({ record: record });
                    });
                };
            });
            return configuration;
        },

        // Reads the page, size and order that DataTables asks for into the service's list input.
        createAjax: function (serverMethod, inputAction) {
            return function (requestData, callback, settings) {
                var input = inputAction ? inputAction(requestData, settings) : {};
                input.maxResultCount = requestData.length;
                input.skipCount = requestData.start;
                if (requestData.order && requestData.order.length) {
                    var order = requestData.order[0];
                    var column = requestData.columns[order.column];
                    if (column && column.data) {
                        input.sorting = column.data + ' ' + order.dir;
                    }
                }
                serverMethod(input).then(function (result) {
                    callback({
                        recordsTotal: result.totalCount,
                        recordsFiltered: result.totalCount,
                        data: result.items
                    });
                });
            };
        }
    };
})(jQuery);
