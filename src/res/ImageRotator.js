// client objects of the gallery control: one imageRotator a gallery, one image a picture

function image(container, buttonId, src, alt)
{
    this.container = container;
    this.buttonId = buttonId;
    this.src = src;
    this.alt = alt;
}

function imageRotator(id, width, height)
{
    this.id = id;
    this.width = width;
    this.height = height;
    this.images = new Array();
    this.selectedIndex = -1;
    this.selectedImage = null;
}

imageRotator.prototype.addImage = function (img)
{
    this.images[this.images.length] = img;
};

// shows the picture of an index alone, wrapping at both ends, and gives back its navigation
// cell, or null when the bar is not shown
imageRotator.prototype.show = function (index)
{
    var count = this.images.length;
    index = (index % count + count) % count;
    if (this.selectedImage != null)
    {
        this.selectedImage.style.display = "none";
    }
    this.selectedIndex = index;
    this.selectedImage = document.getElementById(this.images[index].container);
    this.selectedImage.style.display = "block";
    return document.getElementById(this.images[index].buttonId);
};
