// Saves the coverage plan create and edit pages, then goes back to the provider's plans.
$(function () {
    adminpanel.namedForm('#CoveragePlanForm', gardenor.lims.adminpanel.coveragePlan.coveragePlan, 'coveragePlan');
});
