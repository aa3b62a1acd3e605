$(function () {
    var l = abp.localization.getResource('adminpanel');
    var kinds = ['User', 'Patient', 'Doctor', 'Phlebotomist', 'Branch', 'Registration', 'InsuranceProvider'];
    adminpanel.namedList({
        area: 'AdditionalInfoType',
        service: gardenor.lims.adminpanel.additionalInfoType.additionalInfoType,
        updatePermission: 'Adminpanel.AdditionalInfoType.Update',
        modalClass: 'AdditionalInfoType',
        columns: [
            { title: l('AdditionalInfoType:Name'), data: 'name' },
            { title: l('AdditionalInfoType:ValidationRegex'), data: 'validationRegex' }
        ].concat(kinds.map(function (kind) {
            return {
                title: l('AdditionalInfoType:' + kind + 'Obligatoriness'),
                data: abp.utils.toCamelCase(kind) + 'Obligatoriness',
                render: function (value) { return l('Enum:ObligatorinessEnum:' + value); }
            };
        }))
    });
});
