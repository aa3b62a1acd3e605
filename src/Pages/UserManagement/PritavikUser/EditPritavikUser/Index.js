// Shows the lab user's current photo and signature (set by the view as userPhoto and signatureImage) as links.
$(function () {
    [[userPhoto, '#userPhotoName'], [signatureImage, '#signatureImageName']].forEach(function (image) {
        if (image[0]) {
            $(image[1]).text(image[0].OriginalName).attr('href', image[0].Url);
        }
    });
});
