$(function () {
    adminpanel.namedList({
        area: 'RefundReason',
        service: gardenor.lims.adminpanel.refundReason.refundReason,
        createModal: 'CreateEditModal',
        editModal: 'CreateEditModal'
    });
});
