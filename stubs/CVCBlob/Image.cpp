// Replacement of the Cvb SDK's host calls for images: binary PGM (P5) and PPM (P6) files with
// maxval 255, all-zero images, and their release; and the calls of CVCBlob that write images.
#include "CVCBlob.h"

#include <fstream>
#include <string>

#include <opencv2/core.hpp>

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

bool insideImage(const Image *img, int left, int top, int right, int bottom)
{
	return left >= 0 && top >= 0 && left <= right && top <= bottom && right < img->width && bottom < img->height;
}

EXPORT int BlobGetResultImage(intptr_t handle, intptr_t img, int index)
{
	Blob *b = findBlob(handle);
	Image *image = reinterpret_cast<Image *>(img);
	if (!b)
		return CVB_HANDLE;
	if (!image || image->width != b->img->width || image->height != b->img->height)
		return CVB_PARAM;
	int rc;
	const Object *o = findObject(handle, index, &b, &rc);
	if (!o)
		return rc;
	cv::Mat mask = objectMask(b, o);
	for (int p = 0; p < image->planes; p++) {
		cv::Mat plane = image->plane(p);
		plane.setTo(0);
		mask.copyTo(plane(cv::Rect(o->x, o->y, o->dx, o->dy)));
	}
	return CVB_OK;
}

// rect: left, top, right and bottom, inclusive
EXPORT int BlobBinariseImage(intptr_t src, const int *rect, int plane, int low, int high, intptr_t dst)
{
	Image *source = reinterpret_cast<Image *>(src), *target = reinterpret_cast<Image *>(dst);
	if (!source || !target || target->width != source->width || target->height != source->height
		|| plane < 0 || plane >= source->planes || low > high || !insideImage(source, rect[0], rect[1], rect[2], rect[3]))
		return CVB_PARAM;
	cv::Rect area(rect[0], rect[1], rect[2] - rect[0] + 1, rect[3] - rect[1] + 1);
	cv::Mat out = target->plane(0), inside = out(area);
	out.setTo(0);
	cv::inRange(source->plane(plane)(area), low, high, inside);
	return CVB_OK;
}
