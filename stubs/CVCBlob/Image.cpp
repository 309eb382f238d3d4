// Replacement of the Cvb SDK's host calls for images: binary PGM (P5) and PPM (P6) files with
// maxval 255, all-zero images, and their release.
#include "CVCBlob.h"

#include <fstream>
#include <string>

static Image *newImage(int planes, int width, int height)
{
	if (planes < 1 || width < 1 || height < 1)
		return nullptr;
	Image *img = new Image { planes, width, height, {} };
	img->data.assign((size_t)planes * width * height, 0);
	return img;
}

// the next number of a PNM header, past white space and comments
static int headerNumber(std::istream &in)
{
	in >> std::ws;
	while (in.peek() == '#') {
		std::string comment;
		std::getline(in, comment);
		in >> std::ws;
	}
	int value = -1;
	in >> value;
	return in ? value : -1;
}

EXPORT int LoadImageFile(const char *path, intptr_t *img)
{
	std::ifstream in(path, std::ios::binary);
	std::string magic;
	in >> magic;
	int planes = magic == "P5" ? 1 : magic == "P6" ? 3 : 0;
	int width = headerNumber(in), height = headerNumber(in), maxval = headerNumber(in);
	Image *image = maxval == 255 ? newImage(planes, width, height) : nullptr;
	if (!image)
		return CVB_PARAM;
	in.get();
	std::vector<char> pixels((size_t)planes * width * height);
	if (!in.read(pixels.data(), pixels.size())) {
		delete image;
		return CVB_FAILED;
	}
	// interleaved in the file, plane after plane in the image
	size_t count = (size_t)width * height;
	for (size_t i = 0; i < pixels.size(); i++)
		image->data[i % planes * count + i / planes] = pixels[i];
	*img = reinterpret_cast<intptr_t>(image);
	return CVB_OK;
}

EXPORT int SaveImageFile(intptr_t img, const char *path)
{
	Image *image = reinterpret_cast<Image *>(img);
	if (!image || (image->planes != 1 && image->planes != 3))
		return CVB_PARAM;
	std::ofstream out(path, std::ios::binary);
	out << (image->planes == 1 ? "P5" : "P6") << "\n" << image->width << " " << image->height << "\n255\n";
	size_t count = (size_t)image->width * image->height;
	for (size_t i = 0; i < image->data.size(); i++)
		out.put(image->data[i % image->planes * count + i / image->planes]);
	return out ? CVB_OK : CVB_FAILED;
}

EXPORT int CreateGenericImage(int planes, int width, int height, intptr_t *img)
{
	Image *image = newImage(planes, width, height);
	if (!image)
		return CVB_PARAM;
	*img = reinterpret_cast<intptr_t>(image);
	return CVB_OK;
}

EXPORT int ReleaseObject(intptr_t img)
{
	Image *image = reinterpret_cast<Image *>(img);
	if (!image)
		return CVB_PARAM;
	delete image;
	return CVB_OK;
}
