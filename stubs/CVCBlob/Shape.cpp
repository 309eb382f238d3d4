// Replacement of CVCBlob: shape measures of a listed object: moments, perimeter, convex hull and
// Feret diameters. A pixel (x, y) is the square from (x, y) to (x + 1, y + 1) where corners count.
#include "CVCBlob.h"

#include <cmath>

#include <opencv2/imgproc.hpp>

static const double DEGREE = 3.14159265358979323846 / 180;
// lengths closer than this are ties
static const double EPSILON = 1e-9;

// orientation of the long axis in radians
static double orientation(const cv::Moments &m)
{
	return 0.5 * std::atan2(2 * m.mu11, m.mu20 - m.mu02);
}

EXPORT int BlobGetMoments(intptr_t handle, int n, double *min, double *max, double *ratio, double *minAngle)
{
	Blob *b;
	int rc;
	const Object *o = findObject(handle, n, &b, &rc);
	if (!o)
		return rc;
	cv::Moments m = cv::moments(objectMask(b, o), true);
	double mean = (m.mu20 + m.mu02) / 2 / m.m00;
	double root = std::hypot((m.mu20 - m.mu02) / 2, m.mu11) / m.m00;
	*max = mean + root;
	*min = mean - root;
	*ratio = *max > 0 ? *min / *max : 0;
	*minAngle = orientation(m) / DEGREE;
	return CVB_OK;
}

EXPORT int BlobGetMinMomentPoints(intptr_t handle, int n, intptr_t *x0, intptr_t *y0, intptr_t *x1, intptr_t *y1)
{
	Blob *b;
	int rc;
	const Object *o = findObject(handle, n, &b, &rc);
	if (!o)
		return rc;
	cv::Mat mask = objectMask(b, o);
	double angle = orientation(cv::moments(mask, true)), ux = std::cos(angle), uy = std::sin(angle);
	double low = 0, high = 0;
	for (int y = 0; y < mask.rows; y++)
		for (int x = 0; x < mask.cols; x++)
			if (mask.at<uint8_t>(y, x)) {
				double t = (o->x + x - o->cx) * ux + (o->y + y - o->cy) * uy;
				low = std::min(low, t);
				high = std::max(high, t);
			}
	*x0 = std::lround(o->cx + low * ux);
	*y0 = std::lround(o->cy + low * uy);
	*x1 = std::lround(o->cx + high * ux);
	*y1 = std::lround(o->cy + high * uy);
	return CVB_OK;
}

// object/background changes between horizontal and between vertical neighbours
static void transitions(const cv::Mat &mask, long *numX, long *numY)
{
	cv::Mat padded;
	cv::copyMakeBorder(mask, padded, 1, 1, 1, 1, cv::BORDER_CONSTANT, 0);
	*numX = *numY = 0;
	for (int y = 1; y < padded.rows; y++)
		for (int x = 1; x < padded.cols; x++) {
			*numX += padded.at<uint8_t>(y, x) != padded.at<uint8_t>(y, x - 1);
			*numY += padded.at<uint8_t>(y, x) != padded.at<uint8_t>(y - 1, x);
		}
}

EXPORT int BlobGetPerimeter(intptr_t handle, int n, intptr_t *numX, intptr_t *numY, intptr_t *numXY, double *perimeter, double *ratio)
{
	Blob *b;
	int rc;
	const Object *o = findObject(handle, n, &b, &rc);
	if (!o)
		return rc;
	long x, y;
	transitions(objectMask(b, o), &x, &y);
	*numX = x;
	*numY = y;
	*numXY = x + y;
	*perimeter = x + y;
	*ratio = *perimeter * *perimeter / (16.0 * o->size) - 1;
	return CVB_OK;
}

// convex hull of the corners of the object's pixels, in image coordinates
static std::vector<cv::Point> convexHull(const Blob *b, const Object *o)
{
	cv::Mat mask = objectMask(b, o);
	std::vector<cv::Point> corners, hull;
	for (int y = 0; y < mask.rows; y++) {
		const uint8_t *row = mask.ptr<uint8_t>(y);
		int first = 0, last = mask.cols - 1;
		while (!row[first])
			first++;
		while (!row[last])
			last--;
		for (int dy = 0; dy < 2; dy++) {
			corners.push_back(cv::Point(o->x + first, o->y + y + dy));
			corners.push_back(cv::Point(o->x + last + 1, o->y + y + dy));
		}
	}
	cv::convexHull(corners, hull);
	return hull;
}

EXPORT int BlobGetConvex(intptr_t handle, int n, double *convexPerimeter, double *convexArea, double *convexAreaRatio, double *convexPerimeterRatio)
{
	Blob *b;
	int rc;
	const Object *o = findObject(handle, n, &b, &rc);
	if (!o)
		return rc;
	std::vector<cv::Point> hull = convexHull(b, o);
	long x, y;
	transitions(objectMask(b, o), &x, &y);
	*convexPerimeter = 0;
	for (size_t i = 0; i < hull.size(); i++)
		*convexPerimeter += cv::norm(hull[i] - hull[(i + 1) % hull.size()]);
	*convexArea = cv::contourArea(hull);
	*convexAreaRatio = *convexArea / o->size;
	*convexPerimeterRatio = *convexPerimeter / (x + y);
	return CVB_OK;
}

// the smallest and largest projection of the hull onto the direction at angle degrees
static void project(const std::vector<cv::Point> &hull, double angle, double *low, double *high, size_t *highest = nullptr)
{
	double ux = std::cos(angle * DEGREE), uy = std::sin(angle * DEGREE);
	for (size_t i = 0; i < hull.size(); i++) {
		double t = hull[i].x * ux + hull[i].y * uy;
		if (i == 0 || t < *low - EPSILON)
			*low = t;
		if (i == 0 || t > *high + EPSILON) {
			*high = t;
			if (highest)
				*highest = i;
		}
	}
}

static double diameter(const std::vector<cv::Point> &hull, double angle)
{
	double low, high;
	project(hull, angle, &low, &high);
	return high - low;
}

EXPORT int BlobGetConvexPoints(intptr_t handle, int n, intptr_t *kx, intptr_t *ky)
{
	Blob *b;
	int rc;
	const Object *o = findObject(handle, n, &b, &rc);
	if (!o)
		return rc;
	std::vector<cv::Point> hull = convexHull(b, o);
	for (int i = 0; i < b->numFeret; i++) {
		double low, high;
		size_t farthest = 0;
		project(hull, i * 360.0 / b->numFeret, &low, &high, &farthest);
		kx[i] = hull[farthest].x;
		ky[i] = hull[farthest].y;
	}
	return CVB_OK;
}

// --------------------------------------------------------
//	Feret diameters
// --------------------------------------------------------

EXPORT int BlobSetNumFeret(intptr_t handle, int val)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	if (val != 1 && val != 2 && val != 4 && val != 8 && val != 16)
		return CVB_PARAM;
	b->numFeret = val;
	return CVB_OK;
}

EXPORT int BlobGetNumFeret(intptr_t handle, int *numFeret)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	*numFeret = b->numFeret;
	return CVB_OK;
}

EXPORT int BlobGetNumFeretEx(intptr_t handle, int *numFeret)
{
	return BlobGetNumFeret(handle, numFeret);
}

EXPORT int BlobGetFeretDiameterAngle(intptr_t handle, int n, double *diam, double *angle, intptr_t arrlen)
{
	Blob *b;
	int rc;
	const Object *o = findObject(handle, n, &b, &rc);
	if (!o)
		return rc;
	std::vector<cv::Point> hull = convexHull(b, o);
	for (int i = 0; i < b->numFeret && i < arrlen; i++) {
		if (angle)
			angle[i] = i * 180.0 / b->numFeret;
		diam[i] = diameter(hull, i * 180.0 / b->numFeret);
	}
	return CVB_OK;
}

EXPORT int BlobGetFeretDiameter(intptr_t handle, int n, double *diam, intptr_t arrlen)
{
	return BlobGetFeretDiameterAngle(handle, n, diam, nullptr, arrlen);
}

enum Family { MINMAX, MIN, MAX };

// Two diameters and their directions: the smallest and the largest of the Feret directions (MINMAX),
// the smallest and the one across it (MIN), or the largest and the one across it (MAX).
static int feretPair(intptr_t handle, int n, Family family, double *min, double *max, double *angleMin, double *angleMax, std::vector<cv::Point> *hull)
{
	Blob *b;
	int rc;
	const Object *o = findObject(handle, n, &b, &rc);
	if (!o)
		return rc;
	*hull = convexHull(b, o);
	double smallest = 0, largest = 0;
	for (int i = 0; i < b->numFeret; i++) {
		double angle = i * 180.0 / b->numFeret, d = diameter(*hull, angle);
		if (i == 0 || d < *min - EPSILON) {
			*min = d;
			smallest = angle;
		}
		if (i == 0 || d > *max + EPSILON) {
			*max = d;
			largest = angle;
		}
	}
	*angleMin = family == MAX ? std::fmod(largest + 90, 180) : smallest;
	*angleMax = family == MIN ? std::fmod(smallest + 90, 180) : largest;
	if (family == MIN)
		*max = diameter(*hull, *angleMax);
	if (family == MAX)
		*min = diameter(*hull, *angleMin);
	return CVB_OK;
}

// The corners where the hull's bounding lines across the directions of the pair meet, in order around.
static int feretBox(intptr_t handle, int n, Family family, intptr_t *coordx, intptr_t *coordy, int arrlen)
{
	double min, max, a, c;
	std::vector<cv::Point> hull;
	int rc = feretPair(handle, n, family, &min, &max, &a, &c, &hull);
	if (rc != CVB_OK)
		return rc;
	if (a == c)
		c = a + 90;
	double la, ha, lc, hc;
	project(hull, a, &la, &ha);
	project(hull, c, &lc, &hc);
	double ax = std::cos(a * DEGREE), ay = std::sin(a * DEGREE), cx = std::cos(c * DEGREE), cy = std::sin(c * DEGREE);
	double det = ax * cy - ay * cx, sa[4] = { la, ha, ha, la }, sc[4] = { lc, lc, hc, hc };
	for (int i = 0; i < 4 && i < arrlen; i++) {
		coordx[i] = std::lround((sa[i] * cy - ay * sc[i]) / det);
		coordy[i] = std::lround((ax * sc[i] - sa[i] * cx) / det);
	}
	return CVB_OK;
}

#define FERET(name, family) \
	EXPORT int BlobGetFeret##name(intptr_t h, int n, double *min, double *max) \
	{ double a, c; std::vector<cv::Point> hull; return feretPair(h, n, family, min, max, &a, &c, &hull); } \
	EXPORT int BlobGetFeret##name##Angle(intptr_t h, int n, double *min, double *max, double *angleMin, double *angleMax) \
	{ std::vector<cv::Point> hull; return feretPair(h, n, family, min, max, angleMin, angleMax, &hull); } \
	EXPORT int BlobGetFeret##name##BBox(intptr_t h, int n, intptr_t *coordx, intptr_t *coordy, int arrlen) \
	{ return feretBox(h, n, family, coordx, coordy, arrlen); }

FERET(DiamMinMax, MINMAX)
FERET(DiamMin, MIN)
FERET(DiamMax, MAX)
