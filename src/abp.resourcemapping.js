module.exports = {
    mappings: {
        "@node_modules/survey-jquery/survey.jquery.min.js": "@libs/survey-jquery/js/",
        "@node_modules/survey-jquery/defaultV2.min.css": "@libs/survey-jquery/css/"
    }
};
