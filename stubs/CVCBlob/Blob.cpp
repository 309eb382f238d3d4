// Replacement of CVCBlob: blob handles, settings, the analysis and its basic results.
#include "CVCBlob.h"

#include <algorithm>
#include <chrono>
#include <climits>
#include <cmath>
#include <set>

#include <opencv2/imgproc.hpp>

static std::set<Blob *> liveBlobs;

Blob *findBlob(intptr_t handle)
{
	Blob *blob = reinterpret_cast<Blob *>(handle);
	return liveBlobs.count(blob) ? blob : nullptr;
}

Blob *findResult(intptr_t handle, int *rc)
{
	Blob *blob = findBlob(handle);
	*rc = !blob ? CVB_HANDLE : !blob->hasResult ? CVB_FAILED : CVB_OK;
	return *rc == CVB_OK ? blob : nullptr;
}

const Object *findObject(intptr_t handle, int n, Blob **blob, int *rc)
{
	*blob = findResult(handle, rc);
	if (*blob && (n < 0 || n >= (int)(*blob)->list.size()))
		*rc = CVB_FAILED;
	return *rc == CVB_OK ? &(*blob)->list[n] : nullptr;
}

cv::Mat objectMask(const Blob *blob, const Object *object)
{
	cv::Mat mask;
	cv::Rect box(object->x - blob->origin.x, object->y - blob->origin.y, object->dx, object->dy);
	cv::compare(blob->labels(box), object->label, mask, cv::CMP_EQ);
	return mask;
}

static void setWholeImage(Blob *b)
{
	b->areaPlane = b->plane;
	b->left = 0;
	b->top = 0;
	b->right = b->img->width - 1;
	b->bottom = b->img->height - 1;
	b->hasResult = false;
	b->list.clear();
}

static void setDefaults(Blob *b)
{
	const Range all = { 0, INT_MAX };
	setWholeImage(b);
	b->threshold = 128;
	b->feature = 1;
	b->featureMin = b->featureMax = 0;
	b->area = b->height = b->width = b->noHoles = b->noMeasHoles = all;
	b->holeArea = b->holeHeight = b->holeWidth = all;
	b->touchMask = 0;
	b->sortMode = b->sortX = b->sortY = b->sortOrder = b->lastEntry = 0;
	b->extractionMode = 0;
	b->maxObjects = b->maxStreaks = b->maxBlobs = b->maxHoles = b->swObjects = b->swHoles = 0;
	b->numFeret = 4;
	b->execTime = -1;
}

static bool validImage(Image *img, int plane)
{
	return img && plane >= 0 && plane < img->planes;
}

EXPORT intptr_t BlobCreate(intptr_t img, int plane)
{
	Image *image = reinterpret_cast<Image *>(img);
	if (!validImage(image, plane))
		return 0;
	Blob *b = new Blob();
	b->img = image;
	b->plane = plane;
	b->lsDepth = 0;
	setDefaults(b);
	liveBlobs.insert(b);
	return reinterpret_cast<intptr_t>(b);
}

EXPORT int BlobSetImage(intptr_t handle, intptr_t img, int plane)
{
	Blob *b = findBlob(handle);
	Image *image = reinterpret_cast<Image *>(img);
	if (!b)
		return CVB_HANDLE;
	if (!validImage(image, plane))
		return CVB_PARAM;
	b->img = image;
	b->plane = plane;
	setWholeImage(b);
	return CVB_OK;
}

EXPORT void BlobDestroy(intptr_t handle)
{
	Blob *b = findBlob(handle);
	if (b) {
		liveBlobs.erase(b);
		delete b;
	}
}

EXPORT int BlobReset(intptr_t handle)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	setDefaults(b);
	return CVB_OK;
}

EXPORT int BlobIsBlob(intptr_t handle)
{
	return findBlob(handle) != nullptr;
}

EXPORT int BlobSetArea(intptr_t handle, int plane, int left, int top, int right, int bottom)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	if (!validImage(b->img, plane) || !insideImage(b->img, left, top, right, bottom))
		return CVB_PARAM;
	b->areaPlane = plane;
	b->left = left;
	b->top = top;
	b->right = right;
	b->bottom = bottom;
	return CVB_OK;
}

// --------------------------------------------------------
//	Limits: Set/Get pairs of a low and a high value
// --------------------------------------------------------

static int setRange(intptr_t handle, Range Blob::*range, int low, int high)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	if (low > high)
		return CVB_PARAM;
	b->*range = { low, high };
	return CVB_OK;
}

static int getRange(intptr_t handle, Range Blob::*range, int *low, int *high)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	*low = (b->*range).low;
	*high = (b->*range).high;
	return CVB_OK;
}

#define LIMIT(name, member) \
	EXPORT int BlobSet##name(intptr_t h, int low, int high) { return setRange(h, &Blob::member, low, high); } \
	EXPORT int BlobGet##name(intptr_t h, int *low, int *high) { return getRange(h, &Blob::member, low, high); }

LIMIT(LimitArea, area)
LIMIT(LimitHeight, height)
LIMIT(LimitWidth, width)
LIMIT(LimitNoHoles, noHoles)
LIMIT(LimitNoMeasHoles, noMeasHoles)
LIMIT(HoleLimitArea, holeArea)
LIMIT(HoleLimitHeight, holeHeight)
LIMIT(HoleLimitWidth, holeWidth)

EXPORT int BlobSetObjectFeatureRange(intptr_t handle, int featureMin, int featureMax)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	if (featureMin > featureMax)
		return CVB_PARAM;
	b->featureMin = featureMin;
	b->featureMax = featureMax;
	return CVB_OK;
}

EXPORT int BlobGetObjectFeatureRange(intptr_t handle, int *featureMin, int *featureMax)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	*featureMin = b->featureMin;
	*featureMax = b->featureMax;
	return CVB_OK;
}

EXPORT int BlobSetObjectFeature(intptr_t handle, int threshold, int feature)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	b->threshold = threshold;
	b->feature = feature;
	return CVB_OK;
}

EXPORT int BlobSetObjectTouchBorder(intptr_t handle, int mask)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	b->touchMask = mask;
	return CVB_OK;
}

EXPORT int BlobGetObjectTouchBorder(intptr_t handle, int *mask)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	*mask = b->touchMask;
	return CVB_OK;
}

EXPORT int BlobSetSortParameter(intptr_t handle, int mode, int x, int y, int sortOrder)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	b->sortMode = mode;
	b->sortX = x;
	b->sortY = y;
	b->sortOrder = sortOrder;
	return CVB_OK;
}

EXPORT int BlobSetNumBlobs(intptr_t handle, int lastEntry)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	b->lastEntry = lastEntry;
	return CVB_OK;
}

EXPORT int BlobSetSortMode(intptr_t handle, int mode, int x, int y, int lastEntry, int sortOrder)
{
	int rc = BlobSetSortParameter(handle, mode, x, y, sortOrder);
	return rc == CVB_OK ? BlobSetNumBlobs(handle, lastEntry) : rc;
}

EXPORT int BlobSetExtractionMode(intptr_t handle, int mode)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	b->extractionMode = mode;
	return CVB_OK;
}

EXPORT int BlobGetExtractionMode(intptr_t handle, int *mode)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	*mode = b->extractionMode;
	return CVB_OK;
}

EXPORT int BlobSetMaxMemoryEx(intptr_t handle, int numObjects, int numStreaks)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	b->maxObjects = numObjects;
	b->maxStreaks = numStreaks;
	return CVB_OK;
}

EXPORT int BlobGetMaxMemoryEx(intptr_t handle, int *numObjects, int *numStreaks)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	*numObjects = b->maxObjects;
	*numStreaks = b->maxStreaks;
	return CVB_OK;
}

EXPORT int BlobSetMaxMemory(intptr_t handle, int numBlobs, int numHoles, int swObjects, int swHoles)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	b->maxObjects = b->maxBlobs = numBlobs;
	b->maxHoles = numHoles;
	b->swObjects = swObjects;
	b->swHoles = swHoles;
	return CVB_OK;
}

EXPORT int BlobGetMaxNumBlobs(intptr_t handle, int *numBlobs, int *numHoles, int *swObjects, int *swHoles)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	*numBlobs = b->maxBlobs;
	*numHoles = b->maxHoles;
	*swObjects = b->swObjects;
	*swHoles = b->swHoles;
	return CVB_OK;
}

// --------------------------------------------------------
//	Analysis
// --------------------------------------------------------

static double sortKey(const Blob *b, const Object &o)
{
	switch (b->sortMode) {
	case 1: return o.size;
	case 2: return o.cx;
	case 3: return o.cy;
	case 4: return std::hypot(o.cx - b->sortX, o.cy - b->sortY);
	default: return 0;
	}
}

// sorts the list with the current settings, then keeps the first lastEntry objects
static void sortList(Blob *b)
{
	std::stable_sort(b->list.begin(), b->list.end(), [b](const Object &p, const Object &q) {
		double kp = sortKey(b, p), kq = sortKey(b, q);
		if (kp != kq)
			return b->sortOrder == 0 ? kp > kq : kp < kq;
		return p.raster < q.raster;
	});
	if (b->lastEntry > 0 && (int)b->list.size() > b->lastEntry)
		b->list.resize(b->lastEntry);
}

static bool within(const Range &r, int value)
{
	return r.low <= value && value <= r.high;
}

// counts the runs of non-zero pixels in each row; the count of the first row goes to firstRow
static int countStreaks(const cv::Mat &mask, int *firstRow)
{
	int streaks = 0;
	for (int y = 0; y < mask.rows; y++) {
		const uint8_t *row = mask.ptr<uint8_t>(y);
		for (int x = 0; x < mask.cols; x++)
			if (row[x] && (x == 0 || !row[x - 1]))
				streaks++;
		if (y == 0)
			*firstRow = streaks;
	}
	return streaks;
}

// index in raster order of the first pixel of each label
static std::vector<int> firstPixels(const cv::Mat &labels, const cv::Mat &stats)
{
	std::vector<int> first(stats.rows);
	for (int i = 1; i < stats.rows; i++) {
		int x = stats.at<int>(i, cv::CC_STAT_LEFT), y = stats.at<int>(i, cv::CC_STAT_TOP);
		while (labels.at<int>(y, x) != i)
			x++;
		first[i] = y * labels.cols + x;
	}
	return first;
}

static int analyse(Blob *b)
{
	cv::Mat area = b->img->plane(b->areaPlane)(cv::Rect(b->left, b->top, b->right - b->left + 1, b->bottom - b->top + 1));
	cv::Mat mask;
	if (b->featureMin != 0 || b->featureMax != 0)
		cv::inRange(area, b->featureMin, b->featureMax, mask);
	else
		cv::compare(area, b->threshold, mask, b->feature == 0 ? cv::CMP_LT : cv::CMP_GE);

	int topStreaks = 0;
	int streaks = countStreaks(mask, &topStreaks);
	cv::Mat labels, stats, centroids, holeLabels, holeStats, holeCentroids;
	int count = cv::connectedComponentsWithStats(mask, labels, stats, centroids, 8, CV_32S) - 1;
	if ((b->maxObjects && !b->swObjects && count > b->maxObjects) || (b->maxStreaks && streaks > b->maxStreaks))
		return CVB_FAILED;

	// holes: 4-connected background regions that do not touch the area's edge
	int holeCount = cv::connectedComponentsWithStats(~mask, holeLabels, holeStats, holeCentroids, 4, CV_32S);
	std::vector<int> firstHolePixel = firstPixels(holeLabels, holeStats);
	std::vector<int> holes(count + 1, 0), measHoles(count + 1, 0);
	int totalHoles = 0;
	for (int i = 1; i < holeCount; i++) {
		int x = holeStats.at<int>(i, cv::CC_STAT_LEFT), y = holeStats.at<int>(i, cv::CC_STAT_TOP);
		int dx = holeStats.at<int>(i, cv::CC_STAT_WIDTH), dy = holeStats.at<int>(i, cv::CC_STAT_HEIGHT);
		if (x == 0 || y == 0 || x + dx == mask.cols || y + dy == mask.rows)
			continue;
		// the pixel left of a hole's first pixel belongs to the object around it
		int owner = labels.at<int>(firstHolePixel[i] - 1);
		holes[owner]++;
		totalHoles++;
		if (within(b->holeArea, holeStats.at<int>(i, cv::CC_STAT_AREA)) && within(b->holeHeight, dy) && within(b->holeWidth, dx))
			measHoles[owner]++;
	}
	if (b->maxHoles && !b->swHoles && totalHoles > b->maxHoles)
		return CVB_FAILED;

	std::vector<int> first = firstPixels(labels, stats);
	b->list.clear();
	b->openObjects = 0;
	for (int i = 1; i <= count; i++) {
		Object o;
		o.label = i;
		o.raster = first[i];
		o.size = stats.at<int>(i, cv::CC_STAT_AREA);
		o.x = stats.at<int>(i, cv::CC_STAT_LEFT);
		o.y = stats.at<int>(i, cv::CC_STAT_TOP);
		o.dx = stats.at<int>(i, cv::CC_STAT_WIDTH);
		o.dy = stats.at<int>(i, cv::CC_STAT_HEIGHT);
		o.cx = centroids.at<double>(i, 0) + b->left;
		o.cy = centroids.at<double>(i, 1) + b->top;
		o.holes = holes[i];
		o.measHoles = measHoles[i];
		// sides touched, as TBorderMask bits: RIGHT 1, TOP 2, LEFT 4, BOTTOM 8
		int touches = (o.x + o.dx == mask.cols) | (o.y == 0) << 1 | (o.x == 0) << 2 | (o.y + o.dy == mask.rows) << 3;
		if (o.y == 0)
			b->openObjects++;
		o.x += b->left;
		o.y += b->top;
		if (within(b->area, o.size) && within(b->height, o.dy) && within(b->width, o.dx)
			&& within(b->noHoles, o.holes) && within(b->noMeasHoles, o.measHoles)
			&& !(b->touchMask && (touches & ~b->touchMask)))
			b->list.push_back(o);
	}
	sortList(b);
	b->labels = labels;
	b->origin = cv::Point(b->left, b->top);
	b->startLine = topStreaks;
	return CVB_OK;
}

EXPORT int BlobExec(intptr_t handle)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	auto start = std::chrono::steady_clock::now();
	int rc = analyse(b);
	b->hasResult = rc == CVB_OK;
	if (!b->hasResult)
		b->list.clear();
	b->execTime = std::chrono::duration<double, std::milli>(std::chrono::steady_clock::now() - start).count();
	return rc;
}

EXPORT int BlobSort(intptr_t handle)
{
	int rc;
	Blob *b = findResult(handle, &rc);
	if (!b)
		return rc;
	sortList(b);
	return CVB_OK;
}

EXPORT int BlobGetExecTime(intptr_t handle, double *val)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	if (b->execTime < 0)
		return CVB_FAILED;
	*val = b->execTime;
	return CVB_OK;
}

// --------------------------------------------------------
//	Results
// --------------------------------------------------------

EXPORT int BlobGetNumBlobs(intptr_t handle, int *num)
{
	int rc;
	Blob *b = findResult(handle, &rc);
	if (!b)
		return rc;
	*num = (int)b->list.size();
	return CVB_OK;
}

EXPORT int BlobGetNumOfHoles(intptr_t handle, int *number)
{
	int rc;
	Blob *b = findResult(handle, &rc);
	if (!b)
		return rc;
	*number = 0;
	for (const Object &o : b->list)
		*number += o.holes;
	return CVB_OK;
}

EXPORT int BlobGetSize(intptr_t handle, int n, intptr_t *size)
{
	Blob *b;
	int rc;
	if (const Object *o = findObject(handle, n, &b, &rc))
		*size = o->size;
	return rc;
}

EXPORT int BlobGetBlobSize(intptr_t handle, int n, intptr_t *size)
{
	return BlobGetSize(handle, n, size);
}

EXPORT int BlobGetBoundingBox(intptr_t handle, int n, intptr_t *x, intptr_t *y, intptr_t *dx, intptr_t *dy)
{
	Blob *b;
	int rc;
	if (const Object *o = findObject(handle, n, &b, &rc)) {
		*x = o->x;
		*y = o->y;
		*dx = o->dx;
		*dy = o->dy;
	}
	return rc;
}

EXPORT int BlobGetCenterEx(intptr_t handle, int n, double *x, double *y)
{
	Blob *b;
	int rc;
	if (const Object *o = findObject(handle, n, &b, &rc)) {
		*x = o->cx;
		*y = o->cy;
	}
	return rc;
}

EXPORT int BlobGetCenter(intptr_t handle, int n, intptr_t *x, intptr_t *y)
{
	Blob *b;
	int rc;
	if (const Object *o = findObject(handle, n, &b, &rc)) {
		*x = std::lround(o->cx);
		*y = std::lround(o->cy);
	}
	return rc;
}

EXPORT int BlobGetNumOfMeasHoles(intptr_t handle, int n, int *number)
{
	Blob *b;
	int rc;
	if (const Object *o = findObject(handle, n, &b, &rc))
		*number = o->measHoles;
	return rc;
}

EXPORT int BlobGetEuler(intptr_t handle, int n, int *euler)
{
	Blob *b;
	int rc;
	if (const Object *o = findObject(handle, n, &b, &rc))
		*euler = 1 - o->holes;
	return rc;
}
