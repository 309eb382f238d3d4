// Replacement of CVCBlob, the native blob-analysis library of the Cvb SDK.
// It exports every entry point that src/iCVCBlob.cs imports and analyses the pixels it is handed;
// labelling, moments and convex hulls go to OpenCV. It also holds the few image calls of the SDK's
// host (load, save, create, release) that the example and the tests use.
#pragma once

#include <cstdint>
#include <vector>

#include <opencv2/core.hpp>

#define EXPORT extern "C" __attribute__((visibility("default")))

enum { CVB_OK = 0, CVB_FAILED = -1, CVB_HANDLE = -2, CVB_PARAM = -3 };

// planes x width x height bytes, plane after plane
struct Image {
	int planes, width, height;
	std::vector<uint8_t> data;
	cv::Mat plane(int p) { return cv::Mat(height, width, CV_8U, data.data() + (size_t)p * width * height); }
};

struct Range { int low, high; };

struct Object {
	int label;			// in Blob::labels
	int raster;			// raster order of its first pixel
	int size, x, y, dx, dy;	// image coordinates
	double cx, cy;
	int holes, measHoles;
};

struct Blob {
	Image *img;
	int plane;
	// settings
	int areaPlane, left, top, right, bottom;
	int threshold, feature, featureMin, featureMax;
	Range area, height, width, noHoles, noMeasHoles, holeArea, holeHeight, holeWidth;
	int touchMask;
	int sortMode, sortX, sortY, sortOrder, lastEntry;
	int extractionMode;
	int maxObjects, maxStreaks, maxBlobs, maxHoles, swObjects, swHoles;
	int numFeret;
	// results
	bool hasResult;
	double execTime;
	cv::Mat labels;		// object labels of the area, 0 = background
	cv::Point origin;	// image position of labels(0, 0)
	std::vector<Object> list;
	int openObjects, startLine;
	int lsDepth;
};

// whether left <= right and top <= bottom lie in the image
bool insideImage(const Image *img, int left, int top, int right, int bottom);
// the live blob of a handle, or null
Blob *findBlob(intptr_t handle);
// the live blob of a handle that has a result; null with rc set when there is none
Blob *findResult(intptr_t handle, int *rc);
// the listed object n; null with rc set when there is none
const Object *findObject(intptr_t handle, int n, Blob **blob, int *rc);
// 255 on the pixels of a listed object, 0 elsewhere, over its bounding box
cv::Mat objectMask(const Blob *blob, const Object *object);

EXPORT int BlobExec(intptr_t handle);
