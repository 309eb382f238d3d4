// Replacement of CVCBlob's line-scan acquisition. There is no camera: the blob's image stands in for
// the video source, and every grab reads its current pixels.
#include "CVCBlob.h"

EXPORT int BlobLSStart(intptr_t handle)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	b->lsDepth++;
	return CVB_OK;
}

EXPORT int BlobLSNext(intptr_t handle)
{
	Blob *b = findBlob(handle);
	if (!b || !b->lsDepth)
		return CVB_HANDLE;
	return BlobExec(handle);
}

EXPORT int BlobLSEnd(intptr_t handle)
{
	Blob *b = findBlob(handle);
	if (!b)
		return CVB_HANDLE;
	if (!b->lsDepth)
		return CVB_FAILED;
	b->lsDepth--;
	return CVB_OK;
}

EXPORT int BlobLSGetOpenObjects(intptr_t handle, intptr_t *openObjects)
{
	int rc;
	Blob *b = findResult(handle, &rc);
	if (!b)
		return rc;
	*openObjects = b->openObjects;
	return CVB_OK;
}

EXPORT int BlobLSGetStartLine(intptr_t handle, intptr_t *startLine)
{
	int rc;
	Blob *b = findResult(handle, &rc);
	if (!b)
		return rc;
	*startLine = b->startLine;
	return CVB_OK;
}
