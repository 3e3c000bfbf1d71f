using System.Web.UI;

[assembly: WebResource("ImageGallery.res.ImageRotator.js", "text/javascript")]
[assembly: WebResource("ImageGallery.res.logo.jpg", "image/jpeg")]
