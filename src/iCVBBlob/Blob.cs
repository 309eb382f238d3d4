using System;
using System.Drawing;
using Cvb;
using Evtetix.Cvb;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Cvb {
	/// <summary>
	/// Each method forwards to the BlobLib call of the same name and hands back its status
	/// unchanged. The only extra work is converting pointer-sized out values and sizing arrays
	/// before the native call fills them.
	/// </summary>
	public static class Blob {

		// --------------------------------------------------------
		// Type / Needed definitions
		// --------------------------------------------------------

		public class BLOB : Image.OBJ {

			/// <summary>
			/// Each constructor hands the raw value straight to Image.OBJ. Use IsBlob to find out
			/// whether a handle names a live analysis object.
			/// </summary>
			public BLOB(int handle)
				: base(handle)
			{
			}

			public BLOB(long handle)
				: base(handle)
			{
			}

			public BLOB(IntPtr handle)
				: base(handle)
			{
			}

			/// <summary>
			/// The copy takes the other wrapper's handle value, so both wrappers carry the same
			/// handle and no second native object is created here.
			/// </summary>
			public BLOB(BLOB handle)
				: base(handle.ToIntPtr())
			{
			}

			/// <summary>
			/// These conversions let any int, long or IntPtr be passed where a BLOB is expected,
			/// and each one allocates a new wrapper around the same value.
			/// </summary>
			public static implicit operator BLOB(int handle) {
				return new BLOB(handle);
			}

			public static implicit operator BLOB(long handle) {
				return new BLOB(handle);
			}

			public static implicit operator BLOB(IntPtr handle) {
				return new BLOB(handle);
			}
		}

		/// <summary>
		/// One bit per border, meant to be combined with |. LEFT | TOP is 6, and ALL (15) has all
		/// four bits set.
		/// </summary>
		public enum TBorderMask : int
		{
			NONE			= 0,
			RIGHT			= 1,
			TOP				= 2,
			LEFT			= 4, 
			BOTTOM			= 8,
			ALL				= 15,
		}

		// TExtractionMode specifies what kind of information will be extracted from an image .
		// Selected features influence the time needed for extraction (for example CONVEX) and the amount of memory required.
		// This is also true for the memory requirements for the result images.
		//  For calculating the maximal memory requirement see SetMaxMemory.
		// There can be combined several modes by ORingMode := [MOMENTS | PIXDATA]
		// To use a mode, use SetExtractionMode.
		public enum TExtractionMode : int
		{
			/// <summary>
			/// Several names share a value: NONE, SIZE and BBOX are all 0, and CENTER and MOMENTS
			/// are both 1. A value read back by GetExtractionMode cannot tell them apart, and
			/// ToString shows only one of the names.
			/// </summary>
			NONE			= 0,
			SIZE			= 0,
			BBOX			= 0,
			CENTER			= 1,
			MOMENTS			= 1,
			PERIMETER		= 4,
			PIXDATA			= 18,	
			CONVEX			= 3,
			MEASUREMENT		= 7,
			ALL				= 23,
		}

		// Sort an analyzed image by a certain feature.
		// Symbolic Name | Value
		//	UNSORTED	= 0
		//	SIZE		= 1 sort by the size of an object, the biggest object is at index 0
		//	POSX		= 2 sort by the object position to its x value (l-r).
		//	POSY		= 3 sort by the object position to its y value (t-b).
		// DISTANCE		= 4 sort by the distance of all objects to a freely definable point.
		// UNSORTED will be used, if no sort mode will be defined.
		// With the function SetSortParam the sort mode for ascending or descending sort order (start with 
		//  the max. or min. value of the sort criteria) can be chosen.
		public enum TSortMode : int
		{
			/// <summary>
			/// These numbers are what the native library receives, because the setters cast the
			/// enum to int.
			/// </summary>
			UNSORTED		= 0,
			SIZE			= 1,
			POSX			= 2,
			POSY			= 3,
			DISTANCE		= 4,
		}

		// Sort by a specific feature on the basis of a threshold value set with SetObjectFeatureRange.
		// If the feature, for example the size, is greater then the threshold, then the object becomes visible.
		// To use this feature the sort mode must be set to UNSORTED.
		// Symbolic Name		Value
		// BLACK_TO_FEATURE		0	make black objects visable if they młet this feature; white objects will be suppressed.
		// WHITE_TO_FEATURE		1	here white objects are visible in the result image, black objects are suppressed.
		public enum TObjectFeature : int
		{
			BLACK_TO_FEATURE	= 0,
			WHITE_TO_FEATURE	= 1,
		}

		// TSortOrder specifies the sort order if a sort mode has been selected.
		// Symbolic Entry   Value
		// FALLING			0     object with the biggest feature will be ordinated first (sorted falling)
		// RISING			1     object with the smallest feature will be ordinated first (sorted raising)
		public enum TSortOrder : int
		{
			/// <summary>
			/// FALLING is 0, so a default-initialized TSortOrder sorts the largest feature first.
			/// </summary>
			FALLING			= 0,
			RISING			= 1,
		}
		// --------------------------------------------------------


		// --------------------------------------------------------
		// static Methods
		// --------------------------------------------------------

		// --------------------------------------------------------
		//	Setting threshold values
		// --------------------------------------------------------

		// Defines an area for objects (measured in square pixel) which will be considered
		// by Blob analysis.  Only objects in this limit will be analysed and calculated in following
		// functions.

		// Parameters: 
		// low	: lower limit 
		// high	: upper limit 
		// Returns:
		// 0 - table is not valid BLOB handle
		// PARAM - error(low>high).
		public static int SetLimitArea(BLOB blobHandle, int low, int high) {
			// No range check happens on this side. A low greater than high is left to the native
			// call to report through the return code.
			return BlobLib.SetLimitArea(blobHandle, low, high);
		}

		// Defines a height for objects which will be considered by Blob analysis.
		// Only objects with a height in this limit will be analysed and calculated in following
		// functions.
		// 
		// Parameters: 
		// low	: lower limit 
		// high	: upper limit 
		// Returns:
		// 0 - table is not valid BLOB handle
		// PARAM - error(low>high).
		public static int SetLimitHeight(BLOB blobHandle, int low, int high) {
			return BlobLib.SetLimitHeight(blobHandle, low, high);
		}

		// Defines a width for objects which will be considered by Blob analysis.
		// Only objects with a width in this limit will be analysed and calculated in following
		// functions.
		// 
		// Parameters: 
		// low	: lower limit 
		// high	: upper limit 
		// Returns:
		// =0 - table is not valid BLOB handle
		// PARAM - error(low>high).
		public static int SetLimitWidth(BLOB blobHandle, int low, int high) {
			return BlobLib.SetLimitWidth(blobHandle, low, high);
		}

		// Defines an Area condition for holes within objects.
		// Only holes which fit the conditions will be counted and handeled in following processings.
		// 
		// Parameters: 
		// low	: lower limit 
		// high	: upper limit 
		// Returns:
		// =0 - table is not valid BLOB handle
		// PARAM - error(low>high).
		public static int SetHoleLimitArea(BLOB blobHandle, int low, int high) {
			return BlobLib.SetHoleLimitArea(blobHandle, low, high);
		}

		// Defines an height condition for holes within objects.
		// Only holes which fit the conditions will be counted and handeled in following processings.
		// 
		// Parameters: 
		// low	: lower limit 
		// high	: upper limit 
		// Returns:
		// =0 - table is not valid BLOB handle
		// PARAM - error(low>high).
		public static int SetHoleLimitHeight(BLOB blobHandle, int low, int high) {
			return BlobLib.SetHoleLimitHeight(blobHandle, low, high);
		}

		// Defines a width condition for holes within objects.
		// Only holes which fit the conditions will be counted and handeled in following processings.
		// 
		// Parameters: 
		// low	: lower limit 
		// high	: upper limit 
		// Returns:
		// =0 - table is not valid BLOB handle
		// PARAM - error(low>high).
		public static int SetHoleLimitWidth(BLOB blobHandle, int low, int high) {
			return BlobLib.SetHoleLimitWidth(blobHandle, low, high);
		}

		// Defines a condition for total amount of holes within objects (not measured holes only).
		// Only objects which fit the conditions will be handeled in following processings.  
		// 
		// Parameters: 
		// low	: lower limit
		// high	: upper limit
		// Returns:
		// =0 - table is not valid BLOB handle
		// PARAM - error(low>high).
		public static int SetLimitNoHoles(BLOB blobHandle, int low, int high) {
			return BlobLib.SetLimitNoHoles(blobHandle, low, high);
		}

		// Defines a condition for total amount of measured (relevant) holes within objects.
		// Only objects which fit the conditions will be handeled in following processings.
		//
		// Parameters: 
		// low	: lower limit
		// high	: upper limit
		// Returns:
		// =0 - table is not valid BLOB handle
		// PARAM - error(low>high).
		public static int SetLimitNoMeasHoles(BLOB blobHandle, int low, int high) {
			return BlobLib.SetLimitNoMeasHoles(blobHandle, low, high);
		}

		// Defines size of area to be processed by BLOB
		// analysis.  When this function is called its plane,
		// left, top, right and bottom values override the
		// ones from the reference image passed via Create or 
		// SetImage.
		//
		// Parameters: 
		// plane	: plane
		// left		: left coordinate.
		// top		: top coordinate.
		// right	: right coordinate.
		// bottom	: bottom coordinate.
		// background
		//  If parameters are invalid (left > right or top > bottom) area is not set and
		//  BLOB_PARAM will be returened.
		public static int SetArea(BLOB blobHandle, int plane, int left, int top, int right, int bottom) {
			// The coordinates go through unchecked and unclipped, so any validation against the
			// image size happens in the native call.
			return BlobLib.SetArea(blobHandle, plane, left, top, right, bottom);
		}

		// --------------------------------------------------------
		//	Handling of BLOB Objects
		// --------------------------------------------------------

		// Create instance of BLOB object. Instance need to be deleted by calling Destroy function.
		// To call this function the variable type BLOB must be used, e.g. BLOB blobHandle;
		//
		// Background:
		// BLOB Analysis will be done in an image object.  Only its dimensions and
		// plane number (channel number) are required thus when it is changed (for example by resizing)
		// SetImage must be called again.  If Blob is destroyed image could be destroyed too including
		// all references to it.  Blob objects only offer a different view to image
		// thus passing an image is also possible (for example after index segmentation).
		// Moreover it is also possible to process only parts of a Blob by defining a rectangle with
		// SetArea.
		//
		// Parameters: 
		// img		: Image to process
		// plane	: Plane in image
		// Returns: BLOB Analysis object for use in subsequent operations.
		public static BLOB Create(Image.IMG img, int plane) {
			// The native object behind the returned handle has to be released with Destroy(BLOB).
			// The overload that yields a SharedBlob releases it through Dispose instead.
			return BlobLib.Create(img, plane);
		}

		// Create instance of BLOB object. Instance need to be disposed by calling using() clause
		// or calling Dispose function
		//
		// Background:
		// BLOB Analysis will be done in an image object.  Only its dimensions and
		// plane number (channel number) are required thus when it is changed (for example by resizing)
		// SetImage must be called again.  If Blob is disposed image could be disposed too including
		// all references to it.  Blob objects only offer a different view to image
		// thus passing an image is also possible (for example after index segmentation).
		// Moreover it is also possible to process only parts of a Blob by defining a rectangle with
		// SetArea.
		//
		// Parameters: 
		// img		: Image to process
		// plane	: Plane in image
		// Returns: BLOB Analysis object for use in subsequent operations.
		public static void Create(Image.IMG img, int plane, out SharedBlob blob) {
			// The handle goes into the SharedBlob at once, so Dispose releases it. Converting the
			// SharedBlob to a BLOB and passing that to Destroy as well would release the same
			// handle twice.
			blob = new SharedBlob(BlobLib.Create(img, plane));
		}

        // Set blob handle according to given image
		// 
		// Parameters:
		// blobHandle	: BLOB handle
		// img			: Image to process
		// plane		: Plane in image
		public static int SetImage(BLOB blobHandle, Image.IMG img, int plane) {
			return BlobLib.SetImage(blobHandle, img, plane);
		}

		// Destroy BLOB object.
		//
		// Parameter: BLOB handle created by Blob::Create function. 
		public static void Destroy(BLOB blobHandle) {
			// After this call the handle is stale for every BLOB wrapper carrying the same value.
			BlobLib.Destroy(blobHandle);
		}

		/// <summary>
		/// !! INVALID OPERATION !! Is Disposed instead
		/// </summary>
		/// <param name="blob"></param>
		[Obsolete("it is not a valid operation to call Blob.Destroy on a Cvb.ShareObj-derived entity", true)]
		public static void Destroy(SharedBlob blob) {
			// A SharedBlob argument selects this overload rather than converting to BLOB, and
			// Obsolete with error set to true turns such calls into compile errors. If it is
			// reached anyway, null is ignored and any other value throws, so the release has to go
			// through Dispose.
			if(blob != null)
				throw new InvalidOperationException("it is not a valid operation to call Blob.Destroy on a Cvb.ShareObj-derived entity");
		}

		// Reset BLOB analysis. Nothing has to be done after call of this function for performing
		// another analysis with new settings etc.
		//
		// Parameter:  BLOB analysis object. 
		public static int Reset(BLOB blobHandle) {
			return BlobLib.Reset(blobHandle);
		}

		// Start BLOB analysis. This function must be called after all settings have been made.
		//
		// Parameter:  BLOB analysis object 
		public static int Exec(BLOB blobHandle) {
			return BlobLib.Exec(blobHandle);
		}

		// return whether BLOB analysis is valid.
		//
		// Parameter:  BLOB analysis object 
		public static bool IsBlob(BLOB blobHandle) {
			return BlobLib.IsBlob(blobHandle);
		}
		// --------------------------------------------------------


		// --------------------------------------------------------
		//	BLOB Parameter Object Functions
		// --------------------------------------------------------

		// Allocate fastest memory available for BLOB Analysis output buffer.  SwObjects and
		// SwHoles are not required but can save time during BLOB execution as the function
		// can be called before BLOB execution.
		//
		// Parameters:
		// BLOB Analysis object
		// 	numBlobs	: maximal amount of available objects. 
		// numHoles	: maximal amount of available holes.
		// swObjects	: Automatically extend number of available objects if needed.
		// swHoles		: Automatically extend number of available holes if needed.
		[Obsolete("Use SetMaxMemoryEx instead", false)]
		public static int SetMaxMemory(BLOB blobHandle, int numBlobs, int numHoles, int swObjects, int swHoles) {
			return BlobLib.SetMaxMemory(blobHandle, numBlobs, numHoles, swObjects, swHoles);
		}

		// Return amount of memory values reserved.
		//
		// Parameters:
		// numBlobs	: Amount of available objects. 
		// numHoles	: Amount of available holes.
		// swObjects: Automatically extend number of available objects if needed.
		// swHoles	: Automatically extend number of available holes if needed.
		[Obsolete("Use GetMaxMemoryEx instead", false)]
		public static int GetMaxNumBlobs(BLOB blobHandle, out int numBlobs, out int numHoles, out int swObjects, out int swHoles) {
			return BlobLib.GetMaxNumBlobs(blobHandle, out numBlobs, out numHoles, out swObjects, out swHoles);
		}

		// Sets range for the specific object feature (i.e. range of minimum and maximum feature values).
		// To deactivate object feature both values (maximum and minimum) must be set to 0.
		//
		// Parameters:
		// featureMin	: minimal value.
		// featureMax	: maximal value.
		public static int SetObjectFeatureRange(BLOB blobHandle, int featureMin, int featureMax) {
			return BlobLib.SetObjectFeatureRange(blobHandle, featureMin, featureMax);
		}

		// Reads the value for object features (i.e. range of minimum and maximum feature values) as it
		// was previously set with SetObjectFeatureRange.
		//
		// Parameters:
		// featureMin	: minimal value.
		// featureMax	: maximal value.
		public static int GetObjectFeatureRange(BLOB blobHandle, out int featureMin, out int featureMax) {
			return BlobLib.GetObjectFeatureRange(blobHandle, out featureMin, out featureMax);
		}

		// Sets an object threshold value for the object feature (Size, ConvSize) from which an object is
		// considered as an object and can be found after executing the Blob operation.
		//
		// Parameters:
		// threshold	: object threshold value
		// feature		: specifies the feature on which the value is related
		public static int SetObjectFeature(BLOB blobHandle, int threshold, TObjectFeature feature) {
			return BlobLib.SetObjectFeature(blobHandle, threshold, (int)feature);
		}

		// Switches the option "Objects touch border".
		// If that option is activated an object which touches the image border is only counted if
		// the Mask set to allowed using a bitwise or.
		// Otherwise it is ignored. The value
		// (0) disables this feature that is the default setting. If this feature is active, objects
		// touching the border can be handled with a OR-linked AllowMask. 
		// TBorderMask- allows to specifiy whether objects touching the image border are counted or not
		// TBorderMask specifies the image borders which can be allowed.
		// Symbolic Name | Value
		// NONE = 0
		// RIGHT=1 	// Objects touching the right border of an image are allowed
		// TOP=2	// Objects touching the top border of an image are allowed
		// LEFT=4	// Objects touching the left border of an image are allowed
		// BOTTOM=8 // Objects touching the bottom border of an image are allowed:
		public static int SetObjectTouchBorder(BLOB blobHandle, TBorderMask mask) {
			// Combine TBorderMask flags with | before passing them. The mask travels as a plain
			// int, so bits outside the named flags are not rejected here.
			return BlobLib.SetObjectTouchBorder(blobHandle, (int)mask);
		}

		// Get the actual value for "allow border touching objects" option.
		// If that option is activated an object which touches the image border is only counted if
		// the Mask is set to allowed using a bitwise OR. Otherwise it is ignored. A value of 0
		// disables this feature that is for a default. If this feature is active, objects touching the
		// border can be handled with a bitwise OR-linked AllowMask to select the desired border for
		// free. Blob.TBorderMask- allows to specifiy whether objects touching the image border are counted or not
		// TBorderMask specifies the image borders which can be allowed.
		// Symbolic Name | Value
		// NONE		= 0
		// RIGHT	= 1	// Objects touching the right border of an image are allowed
		// TOP		= 2	// Objects touching the top border of an image are allowed:
		// LEFT		= 4	// Objects touching the left border of an image are allowed 
		// BOTTOM	= 8 // Objects touching the bottom border of an image are allowed:
		public static int GetObjectTouchBorder(BLOB blobHandle, out TBorderMask mask) {
			int maskP;
			// The native int is cast to TBorderMask without checking it against the members.
			// Because the enum has no Flags attribute, a result such as 5 (RIGHT | LEFT) prints as
			// "5" rather than as names.
			int ReturnValue = BlobLib.GetObjectTouchBorder(blobHandle, out maskP);
			mask = (TBorderMask)maskP;
			return ReturnValue;
		}

		// Sets the mode for sorting the list of blobs. How the sort mode works is explained at the type definition TSortMode. 
		public static int SetSortMode(BLOB blobHandle, TSortMode mode, int x, int y, int lastEntry, TSortOrder sortOrder) {
			// x and y only matter for DISTANCE sorting and can be 0 for the other modes. lastEntry
			// is forwarded unchanged.
			return BlobLib.SetSortMode(blobHandle, (int)mode, x, y, lastEntry, (int)sortOrder);
		}

		// Sets the actual sort mode, before sorting is done with void Sort() or when analyzing an image
		// with sorting within an Exec call. x and y define the coordinates to a valid point in an
		// image, which is necessary for the SortDistance mode. For other modes x and y are ignored 
		// and can be set to 0, so you can write
		// Blob_SetSortParam(My_Blob_Handle, CVB_P_BlobSortModeSize, 0, 0, Falling);
		//
		// Parameters mode
		//		SortUnsorted is default and specifies that no sorting will be done. Results are based on the
		//		object positions within the image or within the current analyzing area (Blob_SetArea).
		//		The only difference to SortPosX and SortPosY is that when using these modes, the blobs are
		//		also physically reordered in the SortMode order after calling Blob_Sort(). 
		//		SortPosX sorts the objects in ascending or descending order of their x-coordinates.
		//		SortPosY sorts the objects in ascending or descending order of their y-coordinates.
		//		SortDistance depends on the object moments, which are calculated sity['center_x'] and sity['center_y'] as
		//		sity['center_x'] = m10 / m00 and sity['center_y'] = m01 / m00
		//		When using the sort mode modes SortDistance or SortSize there are no parameters to set.
		//		Examples:
		//		Result of an image analyzed with the sort mode input image
		//		Result of an image analyzed with the sort mode SortPosX
		// Parameter x and y
		public static int SetSortParameter(BLOB blobHandle, TSortMode mode, int x, int y, TSortOrder sortOrder) {
			return BlobLib.SetSortParameter(blobHandle, (int)mode, x, y, (int)sortOrder);
		}

		// Blob_SetNumBlobs defines how many blobs will be listed in the result list [sity].
		// 
		// Parameters:
		// lastEntry
		//   defines the number of blobs, beginning 
		//	 with sity[0], which will be listed in the external result list accessable with functions like Blob_GetCenter.
		// Returns:
		//   If CVB_OK the function completed successfully. A negative value indicates an error occured.
		public static int SetNumBlobs(BLOB blobHandle, int lastEntry) {
			return BlobLib.SetNumBlobs(blobHandle, lastEntry);
		}

		// Function to get the execution time (time needed to look at all blobs). If detailed is true only the
		// execution time without be skipped blobs is returned. 
		//
		// Parameter
		// time[0] = total execution time in ms
		// time[1] = total time without skipped blobs
		public static int GetExecTime(BLOB blobHandle, out double val) {
			return BlobLib.GetExecTime(blobHandle, out val);
		}

		// Sort BLOB objects by sort mode set with SetSortMode.
		//
		// Parameter
		// Blob analysis handle
		public static int Sort(BLOB blobHandle) {
			return BlobLib.Sort(blobHandle);
		}

		// defines how many directions will be used for feret diameter calculation
		//
		// Parameters: 
		// valid direction values are
		// 
		// number	:  1 only horizontal
		// number	:  2 horizontal + vertical
		// number	:  4 orthogonal (90 degree steps) shift and diagonal (45 degree steps) shift.
		// number	:  8 45 degree steps
		// number	: 16 22.5 degree steps
		// other	: not defined
		public static int SetNumFeret(BLOB blobHandle, int val) {
			return BlobLib.SetNumFeret(blobHandle, val);
		}

		// Set a mode which selects what kind of additional information will be extracted during BLOB
		// Analysis. The pixel data (size, location) will be provided in any extraction mode.
		//
		// Parameters:
		// mode		: Extraction mode.
		//	NONE		= 0 
		//	SIZE		= 0 nothing
		//	BBOX		= 0 
		//	CENTER		= 1 
		//	MOMENTS		= 1 add for sityresult_data:
		//					sity['center_x'], sity['center_y'], moment_xx, moment_xy, moment_yy,
		//					deviation_x, deviation_y, orientation, mom_max, mom_ratio, mom_min
		//	PERIMETER	= 4 add for sityresult_data: perimeter_x, perimeter_y, perimeter
		//	PIXDATA		= 18add for blob image: pix_data (BLOB analysis image; i.e. result image)
		//	CONVEX		= 3 add for sityresult_data: convexperimeter, convexarea
		//	MEASUREMENT = 7 
		//	ALL			= 23
		public static int SetExtractionMode(BLOB blobHandle, TExtractionMode mode) {
			// The int cast lets combined or undefined values through to the native call, so
			// combine modes with | deliberately.
			return BlobLib.SetExtractionMode(blobHandle, (int)mode);
		}

		// Get mode which selects extraction of additional information. 
		//
		// Parameters:
		// mode		: Pointer to extraction mode.
		public static int GetExtractionMode(BLOB blobHandle, out TExtractionMode mode) {
			int modeP;
			// The native value is cast without validation, so a combination comes back as its
			// plain number and a shared value maps to whichever member name ToString picks.
			int ReturnValue = BlobLib.GetExtractionMode(blobHandle, out modeP);
			mode = (TExtractionMode)modeP;
			return ReturnValue;
		}

		// Blob_GetNumOfHoles returns the number of holes in the references blob.
		//
		// Parameters:
		// number	: number of holes
		// handle is to BLOB-object handle provided by previous call of Create.
		// Returns:
		// CVB_OK	: Function completed successfully.
		// CVB_PARAM_1: BLOB handle is not valid.
		// CVB_FAILED: BLOB Analysis failed.
		// CVB_PARAM_3: Number is not valid.
		public static int GetNumOfHoles(BLOB blobHandle, out int number) {
			return BlobLib.GetNumOfHoles(blobHandle, out number);
		}

		// Blob_GetNumOfMeasHoles returns the number of measured holes in the referenced object.
		//
		// Parameters:
		// blobNum	: number of the referenced blob.
		// number	: number of measured holes.
		// handle	: to BLOB-object handle provided by previous call of Create.
		// Returns:
		// CVB_OK	: function completed successfully.
		// CVB_PARAM_1: BLOB handle is not valid.
		// CVB_FAILED: BLOB Analysis failed.
		// CVB_PARAM_3: Number is not valid.
		public static int GetNumOfMeasHoles(BLOB blobHandle, int blobNum, out int number) {
			return BlobLib.GetNumOfMeasHoles(blobHandle, blobNum, out number);
		}

		// Returns the number of blobs in the image.
		//
		// Parameters:
		// num	: number of BLOBs in the image.
		// handle is to BLOB-object handle provided by previous call of Create.
		// Returns:
		// CVB_OK	: Function completed successfully.
		// CVB_PARAM_1: BLOB handle is not valid.
		// CVB_FAILED: BLOB Analysis failed.
		// CVB_PARAM_3: Number is not valid.
		public static int GetNumBlobs(BLOB blobHandle, out int num) {
			return BlobLib.GetNumBlobs(blobHandle, out num);
		}

		// Returns the center of gravity for a specific blob.
		//
		// Parameters:
		// blobNum	: number of the referenced blob
		// x		: x center of the referenced blob
		// y		: y center of the referenced blob
		//  To extract central moments Extraction Mode must be set to MOMENT or MEASMENT.
		//  handle is to BLOB-object handle provided by previous call of Create.
		//  Returns:
		//   CVB_OK		: function completed successfully.
		//   CVB_PARAM_1: BLOB handle is not valid.
		//   CVB_FAILED : BLOB Analysis failed.
		//   CVB_PARAM_3: X is not a valid pointer to an integer value.
		//   CVB_PARAM_4: Y is not a valid pointer to an integer value.
		public static int GetCenter(BLOB blobHandle, int blobNum, out int x, out int y) {
			// The native call writes pointer-sized integers, so they are read into IntPtr and
			// narrowed afterward.
			IntPtr xP, yP;
			var ReturnValue = BlobLib.GetCenter(blobHandle, blobNum, out xP, out yP);
			// In a 64-bit process IntPtr.ToInt32 throws OverflowException for a value outside int
			// range. The long overload avoids that.
			x = xP.ToInt32();
			y = yP.ToInt32();
			return ReturnValue;
		}

		// Returns the center of gravity for a specific blob.
		//
		// Parameters:
		// blobNum	: number of the referenced blob
		// x		: x center of the referenced blob
		// y		: y center of the referenced blob
		//  To extract central moments Extraction Mode must be set to MOMENT or MEASMENT.
		//  handle is to BLOB-object handle provided by previous call of Create.
		//  Returns:
		//   CVB_OK		: function completed successfully.
		//   CVB_PARAM_1: BLOB handle is not valid.
		//   CVB_FAILED : BLOB Analysis failed.
		//   CVB_PARAM_3: X is not a valid pointer to an integer value.
		//   CVB_PARAM_4: Y is not a valid pointer to an integer value.
		public static int GetCenter(BLOB blobHandle, int blobNum, out long x, out long y) {
			IntPtr xP, yP;
			var ReturnValue = BlobLib.GetCenter(blobHandle, blobNum, out xP, out yP);
			// ToInt64 keeps every pointer-sized value intact in both 32-bit and 64-bit processes.
			x = xP.ToInt64();
			y = yP.ToInt64();
			return ReturnValue;
		}

		// Blob_GetConvex extracts the convex point coordinates.
		//
		// Parameters:
		// blobNum
		//	number of the referenced blob
		// convexPerimeter
		//	returns the length of the convex perimeter of the blob as a floating point value corresponding to the unit specified with SetPixCal
		// convexArea
		//	returns the area of the convex hulk of the blob in square unit   
		// convexAreaRatio
		//	specifies the ratio of convex area to blob area.  
		// convexPerimeterRatio
		//	specifies the ratio of convex perimeter to blob perimeter.
		//  To use the function a Extraction Mode CONVEX must be set.
		//  handle is to BLOB-object handle provided by previous call of Create.
		public static int GetConvex(BLOB blobHandle, int blobNum, out double convexPerimeter, out double convexArea, out double convexAreaRatio, out double convexPerimeterRatio) {
			return BlobLib.GetConvex(blobHandle, blobNum, out convexPerimeter, out convexArea, out convexAreaRatio, out convexPerimeterRatio);
		}

		// Blob_GetMoments extracts central moments from a blob.
		//
		// Parameters: 
		// blobNum	: number of the referenced blob.
		// min		: value of smallest angle (central moment).
		// max		: largest angle (central moment).
		// ratio	: ratio between smallest and largest moment.
		// minAngle	: orientation of the blob in degree.
		//  To extract moments Extraction Mode must be set to MOMENT or MEASMENT.
		//  handle is to BLOB-object handle provided by previous call of Blob.Create.
		public static int GetMoments(BLOB blobHandle, int blobNum, out double min, out double max, out double ratio, out double minAngle) {
			return BlobLib.GetMoments(blobHandle, blobNum, out min, out max, out ratio, out minAngle);
		}

		// Blob_GetPerimeter extracts the perimeter of the referenced blob.
		//
		// Parameters:
		// blobNum
		//	number of the referenced blob.
		// numX
		//	number of transitions in x direction: Between a background pixel (0) and an object pixel (1)
		//	thus 1.0 to 0.0 is a transition too. 
		// numY
		//	number of transitions in y direction. 
		// numXY
		//	total number of pixel and y transitions
		// perimeter
		//	 Length of perimeter in mm based on PixCal set with Image.SetPixCal.
		//	 Calculated from Frankenship-co efficients and pixel transitions.  
		// ratio
		//	value between 0.0 (completely filled blob) and 3.2 (complex blob, very bizarre).
		//	Default
		//	 Extraction Mode must contain PERIMETER. handle is to BLOB-object handle provided by previous call of blob::create. 
		public static int GetPerimeter(BLOB blobHandle, int blobNum, out int numX, out int numY, out int numXY, out double perimeter, out double ratio) {
			IntPtr numXP, numYP, numXYP;
			var ReturnValue = BlobLib.GetPerimeter(blobHandle, blobNum, out numXP, out numYP, out numXYP, out perimeter, out ratio);
			// These conversions run whatever the return code is, so check the status before
			// trusting numX, numY and numXY.
			numX = numXP.ToInt32();
			numY = numYP.ToInt32();
			numXY = numXYP.ToInt32();
			return ReturnValue;
		}

		// Blob_GetPerimeter extracts the perimeter of the referenced blob.
		//
		// Parameters:
		// blobNum
		//	number of the referenced blob.
		// numX
		//	number of transitions in x direction: Between a background pixel (0) and an object pixel (1)
		//	thus 1.0 to 0.0 is a transition too. 
		// numY
		//	number of transitions in y direction. 
		// numXY
		//	total number of pixel and y transitions
		// perimeter
		//	 Length of perimeter in mm based on PixCal set with Image.SetPixCal.
		//	 Calculated from Frankenship-co efficients and pixel transitions.  
		// ratio
		//	value between 0.0 (completely filled blob) and 3.2 (complex blob, very bizarre).
		//	Default
		//	 Extraction Mode must contain PERIMETER. handle is to BLOB-object handle provided by previous call of blob::create. 
		public static int GetPerimeter(BLOB blobHandle, int blobNum, out long numX, out long numY, out long numXY, out double perimeter, out double ratio) {
			IntPtr numXP, numYP, numXYP;
			var ReturnValue = BlobLib.GetPerimeter(blobHandle, blobNum, out numXP, out numYP, out numXYP, out perimeter, out ratio);
			numX = numXP.ToInt64();
			numY = numYP.ToInt64();
			numXY = numXYP.ToInt64();
			return ReturnValue;
		}

		// Blob_GetSize extracts the size (area) in pixel (no pixel Calibration available np to now!) of the referenced blob.
		//
		// Parameters:
		// blobNum
		//	number of the referenced blob
		// size
		//	returns the area of the blob in square unit.
		// 	Extraction Mode must contain SIZE but is default. handle is to BLOB-object handle provided by previous call of Create. 
		[Obsolete("Use GetSize instead", false)]
		public static int GetBlobSize(BLOB blobHandle, int blobNum, out int size) {
			IntPtr sizeP;
			// This is the same native call that GetSize makes; the two differ only in name and the
			// Obsolete marker.
			var ReturnValue = BlobLib.GetSize(blobHandle, blobNum, out sizeP);
			size = sizeP.ToInt32();
			return ReturnValue;
		}

		// Blob_GetSize extracts the size (area) in pixel (no pixel Calibration available np to now!) of the referenced blob.
		//
		// Parameters:
		// blobNum
		//	number of the referenced blob
		// size
		//	returns the area of the blob in square unit.
		// 	Extraction Mode must contain SIZE but is default. handle is to BLOB-object handle provided by previous call of Create. 
		[Obsolete("Use GetSize instead", false)]
		public static int GetBlobSize(BLOB blobHandle, int blobNum, out long size) {
			IntPtr sizeP;
			var ReturnValue = BlobLib.GetSize(blobHandle, blobNum, out sizeP);
			size = sizeP.ToInt64();
			return ReturnValue;
		}

		// Blob_GetSize extracts the size (area) in pixel (no pixel Calibration available np to now!) of the referenced blob.
		//
		// Parameters:
		// blobNum
		//	number of the referenced blob
		// size
		//	returns the area of the blob in square unit.
		// 	Extraction Mode must contain SIZE but is default. handle is to BLOB-object handle provided by previous call of Create. 
		public static int GetSize(BLOB blobHandle, int blobNum, out int size) {
			IntPtr sizeP;
			var ReturnValue = BlobLib.GetSize(blobHandle, blobNum, out sizeP);
			size = sizeP.ToInt32();
			return ReturnValue;
		}

		// Blob_GetSize extracts the size (area) in pixel (no pixel Calibration available np to now!) of the referenced blob.
		//
		// Parameters:
		// blobNum
		//	number of the referenced blob
		// size
		//	returns the area of the blob in square unit.
		// 	Extraction Mode must contain SIZE but is default. handle is to BLOB-object handle provided by previous call of Create. 
		public static int GetSize(BLOB blobHandle, int blobNum, out long size) {
			IntPtr sizeP;
			var ReturnValue = BlobLib.GetSize(blobHandle, blobNum, out sizeP);
			size = sizeP.ToInt64();
			return ReturnValue;
		}

		// Blob_GetBoundingBox extracts the smallest containing rectancle (bounding box) around the referenced blob.
		//
		// Parameters:
		// blobNum
		//	number of the referenced blob
		// x
		//	x position of left-upper bounding box corner
		// y
		//	y position of left-upper bounding box corner
		// dx
		//	Blob width
		// dy
		//	Blob height
		//		Extraction Mode must contain BBOX but is default. handle is to BLOB-object handle provided by
		//		previous call of Create.
		public static int GetBoundingBox(BLOB blobHandle, int blobNum, out int x, out int y, out int dx, out int dy) {
			IntPtr xP, yP, dxP, dyP;
			var ReturnValue = BlobLib.GetBoundingBox(blobHandle, blobNum, out xP, out yP, out dxP, out dyP);
			// This narrows the same way as GetCenter: each of the four values can throw
			// OverflowException in a 64-bit process if it exceeds int range.
			x = xP.ToInt32();
			y = yP.ToInt32();
			dx = dxP.ToInt32();
			dy = dyP.ToInt32();
			return ReturnValue;
		}

		// Blob_GetBoundingBox extracts the smallest containing rectancle (bounding box) around the referenced blob.
		//
		// Parameters:
		// blobNum
		//	number of the referenced blob
		// x
		//	x position of left-upper bounding box corner
		// y
		//	y position of left-upper bounding box corner
		// dx
		//	Blob width
		// dy
		//	Blob height
		//		Extraction Mode must contain BBOX but is default. handle is to BLOB-object handle provided by
		//		previous call of Create.
		public static int GetBoundingBox(BLOB blobHandle, int blobNum, out long x, out long y, out long dx, out long dy) {
			IntPtr xP, yP, dxP, dyP;
			var ReturnValue = BlobLib.GetBoundingBox(blobHandle, blobNum, out xP, out yP, out dxP, out dyP);
			x = xP.ToInt64();
			y = yP.ToInt64();
			dx = dxP.ToInt64();
			dy = dyP.ToInt64();
			return ReturnValue;
		}

		// Blob_GetResultimage copies the result analysis images with blob list index.  Blob images are not available after
		// Blob_Reset or Blob_Destroy.
		//
		// The use of this function is one of the few parts where one needs another Cvb SDK: iCVCImg.
		//
		// Parameters:
		// Handle to new BLOB Analysis object
		// Handle to image with same dimensions as image passed with Create.
		// index	: index in result lis
		public static int GetResultImage(BLOB blobHandle, Image.IMG img, int index) {
			return BlobLib.GetResultImage(blobHandle, img, index);
		}

		// Blob_GetConvexPoints extracts the convex point coordinates.
		//
		// Parameters:
		// blobNum		: number of the referenced blob
		// convexPoints : pointer to an array of PointL
		//  For a convex point to find, the Extraction Mode must contain CONVEX.
		//  To extract central moments Extraction Mode must be set to MOMENT or MEASMENT.
		//  handle is to BLOB-object handle provided by previous call of Create.
		// Returns:
		// convexPoints[numFeret], 
		public static int GetConvexPoints(BLOB blobHandle, int blobNum, out PointL[] convexPoints) {
			// The arrays are sized from the current feret direction count, not from anything about
			// the blob, so the native call gets buffers with exactly numFeret entries.
			int numFeret;
			// Its return code is not checked, so the arrays are sized from whatever count this
			// query leaves in numFeret.
			BlobLib.GetNumFeret(blobHandle, out numFeret);
			// The native side fills caller-owned buffers of pointer-sized integers, so both arrays
			// must exist, with matching length, before the call.
			var access_x = new IntPtr[numFeret];
			var access_y = new IntPtr[numFeret];

			var ReturnValue = BlobLib.GetConvexPoints(blobHandle, blobNum, access_x, access_y);

			// Any non-negative status counts as success here. On a negative status the out array
			// is null, not empty, so callers must test for null.
			if (ReturnValue >= 0) {
				convexPoints = new PointL[numFeret];
				for (int i = 0; i < numFeret; i++) {
					// ToInt64 keeps the full value, whereas the Point overload narrows each
					// coordinate to int.
					convexPoints[i] = new PointL(access_x[i].ToInt64(), access_y[i].ToInt64());
				}
			} else
				convexPoints = null;
			return ReturnValue;
		}

		// Blob_GetConvexPoints extracts the convex point coordinates.
		//
		// Parameters:
		// blobNum		: number of the referenced blob
		// convexPoints : pointer to an array of Point
		//  For a convex point to find, the Extraction Mode must contain CONVEX.
		//  To extract central moments Extraction Mode must be set to MOMENT or MEASMENT.
		//  handle is to BLOB-object handle provided by previous call of Create.
		// Returns:
		// convexPoints[numFeret], 
		public static int GetConvexPoints(BLOB blobHandle, int blobNum, out Point[] convexPoints) {
			int numFeret;
			BlobLib.GetNumFeret(blobHandle, out numFeret);
			var access_x = new IntPtr[numFeret];
			var access_y = new IntPtr[numFeret];

			var ReturnValue = BlobLib.GetConvexPoints(blobHandle, blobNum, access_x, access_y);

			if (ReturnValue >= 0) {
				convexPoints = new Point[numFeret];
				for (int i = 0; i < numFeret; i++) {
					// In a 64-bit process ToInt32 throws OverflowException for a coordinate
					// outside int range. The PointL overload avoids that.
					convexPoints[i] = new Point(access_x[i].ToInt32(), access_y[i].ToInt32());
				}
			} else
				convexPoints = null;
			return ReturnValue;
		}

		// Blob_GetNumFeret extracts the number of FeretDiameter directions.
		//
		// Parameters:
		// numFeret		: number of Feret direction
		// To extract central moments Extraction Mode must be set to MOMENT or MEASMENT.
		// handle is to BLOB-object handle provided by previous call of Create.
		[Obsolete("Is used automatically in Feret methods returning arrays", false)]
		public static int GetNumFeret(BLOB blobHandle, out int numFeret) {
			// Obsolete only as a warning. GetConvexPoints calls BlobLib.GetNumFeret directly, so
			// it does not depend on this wrapper.
			return BlobLib.GetNumFeret(blobHandle, out numFeret);
		}

		// Blob_GetMinMomentPoints extracts the minimum moment points.
		//
		// Parameters:
		// x0	: position of minimal moment in mm.  
		// y0	: smallest point of minimalMoment.  
		// x1	: position of maximal moment.  
		// y1	: smallest point of maximalMoment.  
		//  In addition to Returns to Return of GetMoments the following functions reads the location of minimal moment.
		//  To extract central moments Extraction Mode must be set to MOMENT or MEASMENT.
		//  handle is to BLOB-object handle provided by previous call of Create.
		public static int GetMinMomentPoints(BLOB blobHandle, int blobNum, out int x0, out int y0, out int x1, out int y1) {
			IntPtr x0P, y0P, x1P, y1P;
			var ReturnValue = BlobLib.GetMinMomentPoints(blobHandle, blobNum, out x0P, out y0P, out x1P, out y1P);
			x0 = x0P.ToInt32();
			y0 = y0P.ToInt32();
			x1 = x1P.ToInt32();
			y1 = y1P.ToInt32();
			return ReturnValue;
		}

		// Blob_GetMinMomentPoints extracts the minimum moment points.
		//
		// Parameters:
		// x0	: position of minimal moment in mm.  
		// y0	: smallest point of minimalMoment.  
		// x1	: position of maximal moment.  
		// y1	: smallest point of maximalMoment.  
		//  In addition to Returns to Return of GetMoments the following functions reads the location of minimal moment.
		//  To extract central moments Extraction Mode must be set to MOMENT or MEASMENT.
		//  handle is to BLOB-object handle provided by previous call of Create.
		public static int GetMinMomentPoints(BLOB blobHandle, int blobNum, out long x0, out long y0, out long x1, out long y1) {
			IntPtr x0P, y0P, x1P, y1P;
			var ReturnValue = BlobLib.GetMinMomentPoints(blobHandle, blobNum, out x0P, out y0P, out x1P, out y1P);
			x0 = x0P.ToInt64();
			y0 = y0P.ToInt64();
			x1 = x1P.ToInt64();
			y1 = y1P.ToInt64();
			return ReturnValue;
		}

		// Blob_GetEuler extracts the Euler number of a blob.
		//
		// Parameters:
		// euler	: Pointer to the Blob Euler number                                    
		public static int GetEuler(BLOB blobHandle, int blobNum, out int euler) {
			return BlobLib.GetEuler(blobHandle, blobNum, out euler);
		}

		// These functions are counterparts for the SetLimit functions. The range defined within SetLimit is read back.
		//
		// Parameters: 
		// low		: lower limit of area.
		// high		: upper limit of area.
		public static int GetLimitArea(BLOB blobHandle, out int low, out int high) {
			return BlobLib.GetLimitArea(blobHandle, out low, out high);
		}

		// These functions are counterparts for the SetLimit functions. The range defined within SetLimit is read back.
		//
		// Parameters: 
		// low		: lower limit of height.
		// high		: upper limit of height.
		public static int GetLimitHeight(BLOB blobHandle, out int low, out int high) {
			return BlobLib.GetLimitHeight(blobHandle, out low, out high);
		}

		// These functions are counterparts for the SetLimit functions. The range defined within SetLimit is read back.
		//
		// Parameters: 
		// low		: lower limit of width.
		// high		: upper limit of width.
		public static int GetLimitWidth(BLOB blobHandle, out int low, out int high) {
			return BlobLib.GetLimitWidth(blobHandle, out low, out high);
		}
		// These functions are counterparts for the SetLimit functions. The range defined within SetLimit is read back.
		//
		// Parameters: 
		// low		: lower limit of hole area.
		// high		: upper limit of hole area.
		public static int GetHoleLimitArea(BLOB blobHandle, out int low, out int high) {
			return BlobLib.GetHoleLimitArea(blobHandle, out low, out high);
		}
		// These functions are counterparts for the SetLimit functions. The range defined within SetLimit is read back.
		//
		// Parameters: 
		// low		: lower limit of hole height.
		// high		: upper limit of hole height.
		public static int GetHoleLimitHeight(BLOB blobHandle, out int low, out int high) {
			return BlobLib.GetHoleLimitHeight(blobHandle, out low, out high);
		}

		// These functions are counterparts for the SetLimit functions. The range defined within SetLimit is read back.
		//
		// Parameters: 
		// low		: lower limit of hole width.
		// high		: upper limit of hole width.
		public static int GetHoleLimitWidth(BLOB blobHandle, out int low, out int high) {
			return BlobLib.GetHoleLimitWidth(blobHandle, out low, out high);
		}

		// These functions are counterparts for the SetLimit functions. The range defined within SetLimit is read back.
		//
		// Parameters: 
		// low		: lower limit of total amount of holes.
		// high		: upper limit of total amount of holes.
		public static int GetLimitNoHoles(BLOB blobHandle, out int low, out int high) {
			return BlobLib.GetLimitNoHoles(blobHandle, out low, out high);
		}
		// These functions are counterparts for the SetLimit functions. The range defined within SetLimit is read back.
		//
		// Parameters: 
		// low		: lower limit of amount of measured holes.
		// high		: upper limit of amount of measured holes.
		public static int GetLimitNoMeasHoles(BLOB blobHandle, out int low, out int high) {
			return BlobLib.GetLimitNoMeasHoles(blobHandle, out low, out high);
		}

		// Binarize a source image using the two values low and high.
		//
		// Every image which will be sent of a BlobLib has to have an explicite plane (image channel) parameter. But this makes difficulties
		// if this image has to be binarized. With this function a source image will be converted (if conversion is possible) to an
		// image with one plane. If source has one plane, then the source image will be given out directly.
		// If source has 3 planes a calculation will be done with the conversion coefficients and the result image will be returned.
		// This function is not part of the structured Simple Blob Analysis and will not create any blob data structure. Only one single image
		// will be created with this function.
		//
		// Parameter: 
		// src		: a valid image handle.
		// rect		: area for binarization.
		// plane	: desired image plane.
		// low		: dark border.
		// high		: light border.
		// dst		: is a valid image with one plane.
		public static int BinariseImage(Image.IMG src, ref Image.TDRect rect, int plane, int low, int high, Image.IMG dst) {
			// rect is passed by ref, so the native call can both read it and write back into the
			// caller's rectangle.
			return BlobLib.BinariseImage(src, ref rect, plane, low, high, dst);
		}

		// Sets amount of data to store in BLOB lists for analysis results of video image.
		//
		// Parameters:
		// numViewObjects	: maximal amount of available view objects. 
		// numViewStreaks	: maximal amount of available view streaks.
		public static int SetMaxMemoryEx(BLOB blobHandle, int numObjects, int numStreaks) {
			return BlobLib.SetMaxMemoryEx(blobHandle, numObjects, numStreaks);
		}

		// Reads amount of data to be stored in BLOB lists for analysis results of video image.
		//
		// Parameters:
		// viewObjects	: Amount of available view objects. 
		// viewStreaks	: Amount of available view streaks.
		public static int GetMaxMemoryEx(BLOB blobHandle, out int numObjects, out int numStreaks) {
			return BlobLib.GetMaxMemoryEx(blobHandle, out numObjects, out numStreaks);
		}

		//  Blob_GetCenterEx extracts the center of gravity in a resolution of a 1/100 Pixel. With this function it is possible to get higher 
		//  measurement accuracy especially for Subpixel extracting algoithms.
		//
		//  Parameters:
		//  blobNum	: number of the referenced blob
		//  x	: x center of the referenced blob
		//  y	: y center of the referenced blob
		//  To extract central moments Extraction Mode must be set to 
		//  MOMENT or MEASMENT.
		//  handle is to BLOB-object handle provided by previous
		//  call of Blob_Create.
		//  Returns:
		//  CVB_OK	: function completed successfully.
		//  CVB_PARAM_1 : BLOB handle is not valid.
		//  CVB_FAILED : BLOB Analysis failed.
		//  CVB_PARAM_3 : X is not a valid pointer to an integer value.
		//  CVB_PARAM_4 : Y is not a valid pointer to an integer value.
		public static int GetCenterEx(BLOB blobHandle, int blobNum, out double x, out double y) {
			// The values come back as double, so no pointer-size narrowing applies here, unlike in
			// GetCenter.
			return BlobLib.GetCenterEx(blobHandle, blobNum, out x, out y);
		}

		// Blob_GetNumFeretEx extract the max. amount of feret diameters.
		//
		// Parameters:
		// numFeret		: number of Feret direction
		public static int GetNumFeretEx(BLOB blobHandle, out int numFeret) {
			return BlobLib.GetNumFeretEx(blobHandle, out numFeret);
		}

		// Blob_GetFeretDiameter extracts an array of feret diameter sizesfrom the requested blob
		//
		// Parameters:
		// blobNum	: number of the referenced blob
		// diamerter	: reseiver of diameter data
		public static int GetFeretDiameter(BLOB blobHandle, int blobNum, out double[] diameter) {
			// This count comes from GetNumFeretEx, not from BlobLib.GetNumFeret as in
			// GetConvexPoints. A change to one count query therefore leaves the other family of
			// arrays unaffected.
			int numFeret;

			// The return code is discarded, so the array is sized from whatever count this call
			// leaves in numFeret.
			GetNumFeretEx(blobHandle, out numFeret);

			// The buffer is allocated before the call because the native side fills a caller-owned
			// array. A count of 0 gives an empty array, never null.
			diameter = new double[numFeret];

			// The length goes as an IntPtr so the native side gets a pointer-sized count that
			// matches diameter.Length.
			return BlobLib.GetFeretDiameter(blobHandle, blobNum, diameter, new IntPtr(numFeret));
		}

		// Blob_GetFeretDiameterAngle extracts an array or feret diameter size and
		// angle from the analyzed blob. The desired blob must be pointed out by blobNum.
		//
		// Parameters:
		// blobNum	: number of the referenced blob.
		// diameter	: returned value of measured diameter.
		// angle	: angle of the measured diameter.
		public static int GetFeretDiameterAngle(BLOB blobHandle, int blobNum, out double[] diameter, out double[] angle) {
			int numFeret;

			GetNumFeretEx(blobHandle, out numFeret);

			// Both arrays use the one count, so diameter and angle always have the same length and
			// index i pairs a diameter with its angle.
			diameter = new double[numFeret];
			angle = new double[numFeret];

			return BlobLib.GetFeretDiameterAngle(blobHandle, blobNum, diameter, angle, new IntPtr(numFeret));
		}

		// Blob_GetFeretDiamMinMax extracts the minimum and maximum feret diameter
		// from measured measured feret diameter array.
		//
		// Parameters:
		// blobNum : number of the referenced blob.
		// min : returns the minimum value of all measured diameters.
		// max : returns the maximum value of all measured diameters.
		public static int GetFeretDiamMinMax(BLOB blobHandle, int blobNum, out double min, out double max) {
			return BlobLib.GetFeretDiamMinMax(blobHandle, blobNum, out min, out max);
		}

		// Blob_GetFeretDiamMinMaxAngle extracts the the minimum and maximum feret diameter and its
		// proper angle.
		//
		// Parameters:
		// blobNum		: number of the referenced blob.
		// min			: returns the value of measured minimum diameter.
		// max			: returns the value of measured maximum diameter.
		// minangle		: returns the angle of min. measured diameter.
		// maxangle		: returns the angle of max. measured diameter.
		public static int GetFeretDiamMinMaxAngle(BLOB blobHandle, int blobNum, out double min, out double max, out double anglemin, out double anglemax) {
			return BlobLib.GetFeretDiamMinMaxAngle(blobHandle, blobNum, out min, out max, out anglemin, out anglemax);
		}

		// Blob_GetFeretDiamMinMaxBBox extracts bounding box coordinates of the measured minimum and maximum
		// feret diameter.
		//
		// Parameters:
		// blobNum		: number of the referenced blob.
		// bboxCoords	: returns the bounding box coordinates of measured minim. and maxim. diameter as array.
		public static int GetFeretDiamMinMaxBBox(BLOB blobHandle, int blobNum, out Point[] bboxCoords) {
			// The corner count of 4 is fixed on both sides: each array holds 4 entries and the
			// same 4 is passed as their length. Changing one without the other would let the
			// native side write past the buffers or leave entries unset.
			var access_x = new IntPtr[4];
			var access_y = new IntPtr[4];

			var ReturnValue = BlobLib.GetFeretDiamMinMaxBBox(blobHandle, blobNum, access_x, access_y, 4);

			// The array is built whatever the return code is. On failure it still has four
			// entries, so check the status rather than testing for null.
			bboxCoords = new Point[4];
			for (int i = 0; i < 4; i++) {
				// In a 64-bit process ToInt32 throws OverflowException for a corner outside int
				// range.
				bboxCoords[i] = new Point(access_x[i].ToInt32(), access_y[i].ToInt32());
			}
			return ReturnValue;
		}

		// Blob_GetFeretDiamMinMaxBBox extracts bounding box coordinates of the measured minimum and maximum
		// feret diameter.
		//
		// Parameters:
		// blobNum		: number of the referenced blob.
		// bboxCoords	: returns the bounding box coordinates of measured minim. and maxim. diameter as array.
		public static int GetFeretDiamMinMaxBBox(BLOB blobHandle, int blobNum, out PointL[] bboxCoords) {
			var access_x = new IntPtr[4];
			var access_y = new IntPtr[4];

			var ReturnValue = BlobLib.GetFeretDiamMinMaxBBox(blobHandle, blobNum, access_x, access_y, 4);

			bboxCoords = new PointL[4];
			for (int i = 0; i < 4; i++) {
				bboxCoords[i] = new PointL(access_x[i].ToInt64(), access_y[i].ToInt64());
			}
			return ReturnValue;
		}

		// Blob_GetFeretDiamMin extracts the minimum feret diameter from measured measured feret diameter array.
		//
		// Parameters:
		// blobNum : number of the referenced blob.
		// min : returns the minimum value of all measured diameters.
		// max : returns the maximum value of all measured diameters.
		public static int GetFeretDiamMin(BLOB blobHandle, int blobNum, out double min, out double max) {
			return BlobLib.GetFeretDiamMin(blobHandle, blobNum, out min, out max);
		}

		// Blob_GetFeretDiamMinAngle extracts the minimum the feret diameter and its
		// proper angle.
		//
		// Parameters:
		// blobNum		: number of the referenced blob.
		// min			: returns the value of measured minimum diameter.
		// max			: returns the value of measured maximum diameter.
		// minangle		: returns the angle of min. measured diameter.
		// maxangle		: returns the angle of max. measured diameter.
		public static int GetFeretDiamMinAngle(BLOB blobHandle, int blobNum, out double min, out double max, out double anglemin, out double anglemax) {
			return BlobLib.GetFeretDiamMinAngle(blobHandle, blobNum, out min, out max, out anglemin, out anglemax);
		}

		// Blob_GetFeretDiamMinBBox extracts bounding box coordinates of the measured minimum
		// feret diameter.
		//
		// Parameters:
		// blobNum : number of the referenced blob.
		// bboxCoords : returns the bounding box coordinates of measured minim. and maxim. diameter as array.
		public static int GetFeretDiamMinBBox(BLOB blobHandle, int blobNum, out Point[] bboxCoords) {
			// The 4-entry buffers and the 4 passed as their length must stay equal, as in
			// GetFeretDiamMinMaxBBox, and the result array is filled even when the call fails.
			var access_x = new IntPtr[4];
			var access_y = new IntPtr[4];

			var ReturnValue = BlobLib.GetFeretDiamMinBBox(blobHandle, blobNum, access_x, access_y, 4);

			bboxCoords = new Point[4];
			for (var i = 0; i < 4; i++) {
				bboxCoords[i] = new Point(access_x[i].ToInt32(), access_y[i].ToInt32());
			}
			return ReturnValue;
		}

		// Blob_GetFeretDiamMinBBox extracts bounding box coordinates of the measured minimum
		// feret diameter.
		//
		// Parameters:
		// blobNum : number of the referenced blob.
		// bboxCoords : returns the bounding box coordinates of measured minim. and maxim. diameter as array.
		public static int GetFeretDiamMinBBox(BLOB blobHandle, int blobNum, out PointL[] bboxCoords) {
			var access_x = new IntPtr[4];
			var access_y = new IntPtr[4];

			var ReturnValue = BlobLib.GetFeretDiamMinBBox(blobHandle, blobNum, access_x, access_y, 4);

			bboxCoords = new PointL[4];
			for (var i = 0; i < 4; i++) {
				bboxCoords[i] = new PointL(access_x[i].ToInt32(), access_y[i].ToInt32());
			}
			return ReturnValue;
		}

		// Blob_GetFeretDiamMax extracts the maximum feret diameter from measured measured feret diameter array.
		//
		// Parameters:
		// blobNum : number of the referenced blob.
		// min : returns the minimum value of all measured diameters.
		// max : returns the maximum value of all measured diameters.
		public static int GetFeretDiamMax(BLOB blobHandle, int blobNum, out double min, out double max) {
			return BlobLib.GetFeretDiamMax(blobHandle, blobNum, out min, out max);
		}

		// Blob_GetFeretDiamMaxAngle extracts the maximum feret diameter and its
		// proper angle.
		//
		// Parameters:
		// blobNum		: number of the referenced blob.
		// min			: returns the value of measured minimum diameter.
		// max			: returns the value of measured maximum diameter.
		// minangle		: returns the angle of min. measured diameter.
		// maxangle		: returns the angle of max. measured diameter.
		public static int GetFeretDiamMaxAngle(BLOB blobHandle, int blobNum, out double min, out double max, out double anglemin, out double anglemax) {
			return BlobLib.GetFeretDiamMaxAngle(blobHandle, blobNum, out min, out max, out anglemin, out anglemax);
		}

		// Blob_GetFeretDiamMaxBBox extracts bounding box coordinates of the measured maximum
		// feret diameter.
		//
		// Parameters:
		// blobNum : number of the referenced blob.
		// bboxCoords : returns the bounding box coordinates of measured minim. and maxim. diameter as array.
		public static int GetFeretDiamMaxBBox(BLOB blobHandle, int blobNum, out Point[] bboxCoords) {
			// The four corners are fixed here as well. The Point result narrows through ToInt32,
			// and the PointL overload below keeps the values as long.
			var access_x = new IntPtr[4];
			var access_y = new IntPtr[4];

			var ReturnValue = BlobLib.GetFeretDiamMaxBBox(blobHandle, blobNum, access_x, access_y, 4);

			bboxCoords = new Point[4];
			for (var i = 0; i < 4; i++) {
				bboxCoords[i] = new Point(access_x[i].ToInt32(), access_y[i].ToInt32());
			}
			return ReturnValue;
		}

		// Blob_GetFeretDiamMaxBBox extracts bounding box coordinates of the measured maximum
		// feret diameter.
		//
		// Parameters:
		// blobNum : number of the referenced blob.
		// bboxCoords : returns the bounding box coordinates of measured minim. and maxim. diameter as array.
		public static int GetFeretDiamMaxBBox(BLOB blobHandle, int blobNum, out PointL[] bboxCoords) {
			var access_x = new IntPtr[4];
			var access_y = new IntPtr[4];

			var ReturnValue = BlobLib.GetFeretDiamMaxBBox(blobHandle, blobNum, access_x, access_y, 4);

			bboxCoords = new PointL[4];
			for (var i = 0; i < 4; i++) {
				bboxCoords[i] = new PointL(access_x[i].ToInt64(), access_y[i].ToInt64());
			}
			return ReturnValue;
		}

		// Blob_LSStart initializes image acquisition with Blob Analysis enabled.
		//
		// When using BLOB analysis for video image, the functions LSStart, LSNext, LSEnd must be used. Function LSStart performs the
		// necessary initializations, Function LSNext starts BLOB analysis and reads out the data of the completed grabbing
		// step; the next grabbing step is started too, which is analyzed by LSNext of the following step etc.
		// Within the acquisition loop numerous BLOB parameters (like sortmode, extraction mode, threshold etc.) can be changed.
		// Before quitting the acquisition loop with LSEnd, LSNext must be called once more to have the last
		// grab step analyzed.
		// When acquisition is finished, LSEnd stops the image grabbing and clears up the video memory.
		// Except for the file handling, these functions take over the tasks for image grabbing, starting and terminating
		// the grabbing loop that have to be done anyway in video applications by the user. The use
		// of these functions is not necessary to be able to use BLOB analysis for video image sources.
		// The only advantage is that the video memory has not to be cleaned manually.
		// Parameter: calls to LSStart can be nested, then BLOB Blob_Exec will be called for each LSStart call in
		// the reversed order.
		//
		// Parameters:
		// BLOB-object handle provided by previous call of Create.
		// Returns:
		// CVB_OK		: function completed successfully.
		// CVB_PARAM_1	: video source used for grabbing is not valid.
		// CVB_FAILED	: initialisation of video grabbing failed.
		public static int LSStart(BLOB blobHandle) {
			return BlobLib.LSStart(blobHandle);
		}

		// Blob_LSNext performs analysis of the last grabbed image and initiates the next image grabbing for the second function call.
		//
		// When using BLOB analysis for video image, the functions LSStart, LSNext, LSEnd must be used. Function LSStart performs the
		// necessary initializations, Function LSNext starts BLOB analysis and reads out the data of the completed grabbing
		// step; the next grabbing step is started too, which is analyzed by LSNext of the following step etc.
		// Within the acquisition loop numerous BLOB parameters (like sortmode, extraction mode, threshold etc.) can be changed.
		// Before quitting the acquisition loop with LSEnd, LSNext must be called once more to have the last
		// grab step analyzed.
		// When acquisition is finished, LSEnd stops the image grabbing and clears up the video memory.
		// Except for the file handling, these functions take over the tasks for image grabbing, starting and terminating
		// the grabbing loop that have to be done anyway in video applications by the user. The use
		// of these functions is not necessary to be able to use BLOB analysis for video image sources.
		// The only advantage is that the video memory has not to be cleaned manually.
		// BLOB-object handle provided by previous call of Create.
		// Returns:
		// CVB_OK		: function completed successfully.
		// CVB_PARAM_1	: video source used for grabbing is not valid.
		// CVB_FAILED	: Image Grabbing failed.
		public static int LSNext(BLOB blobHandle) {
			return BlobLib.LSNext(blobHandle);
		}

		// Blob_LSEnd completes the data processing and stops the grabbing. 
		//
		// When using BLOB analysis for video image, the functions LSStart, LSNext, LSEnd must be used. Function LSStart performs the
		// necessary initializations, Function LSNext starts BLOB analysis and reads out the data of the completed grabbing
		// step; the next grabbing step is started too, which is analyzed by LSNext of the following step etc.
		// Within the acquisition loop numerous BLOB parameters (like sortmode, extraction mode, threshold etc.) can be changed.
		// Before quitting the acquisition loop with LSEnd, LSNext must be called once more to have the last
		// grab step analyzed.
		// When acquisition is finished, LSEnd stops the image grabbing and clears up the video memory.
		// Except for the file handling, these functions take over the tasks for image grabbing, starting and terminating
		// the grabbing loop that have to be done anyway in video applications by the user. The use
		// of these functions is not necessary to be able to use BLOB analysis for video image sources.
		// The only advantage is that the video memory has not to be cleaned manually.
		// BLOB-object handle provided by previous call of Create. 
		// Returns:
		// CVB_OK		: function completed successfully.
		// CVB_PARAM_1	: video source used for grabbing is not valid.
		// CVB_FAILED	: Image Grabbing failed.
		public static int LSEnd(BLOB blobHandle) {
			return BlobLib.LSEnd(blobHandle);
		}

		// Gets the amount of open objects at the top line of an Image. An open object is a continous range of bits 
		// that touch the top line of an Image. The function gives the number of these open objects.
		//
		// Parameters:
		// BLOB-object handle provided by previous call of Create.
		// openObjects = Needs a pointer to the variable which will return the value.
		public static int LSGetOpenObjects(BLOB blobHandle, out long openObjects) {
			IntPtr openObjectsP;
			// The native count is pointer-sized. ToInt64 keeps it intact in both 32-bit and 64-bit
			// processes.
			var ReturnValue = BlobLib.LSGetOpenObjects(blobHandle, out openObjectsP);
			openObjects = openObjectsP.ToInt64();
			return ReturnValue;
		}

		// Gets the amount of start Line at the top line of an Image. A start line is the beginning of an object, which
		// touches the top line in an image.
		//
		// Parameters:
		// BLOB-object handle provided by previous call of Create.
		// startLine = Needs a pointer to the variable which will return the value.
		public static int LSGetStartLine(BLOB blobHandle, out long startLine) {
			IntPtr startLineP;
			var ReturnValue = BlobLib.LSGetStartLine(blobHandle, out startLineP);
			startLine = startLineP.ToInt64();
			return ReturnValue;
		}
	} 


	// -------------------------------------------------------------------------------------------------
	// CLASS: SHARED BLOB
	// -------------------------------------------------------------------------------------------------

	public class SharedBlob : SharedObj {

		// --------------------------------------------------------------
		// Constructor(s) / Destructor
		// --------------------------------------------------------------

		// Constructor is internal:
		// - Cvb.Blob.Create returns the relevant Blob.BLOB which in 
		//   turn can be passed to be construct a SharedBlob instance
		internal SharedBlob(IntPtr handle) : base(handle, false) {}
		
		protected override void Dispose(bool disposing) {

			if(!this.Disposed) {
				// The native object is released whatever the disposing argument says.
				BlobLib.Destroy(this.Handle);
				// Zeroing the handle means a later conversion to Blob.BLOB yields a zero handle
				// instead of the released one.
				this.Handle = IntPtr.Zero;
			}
		}

		/// <summary>
		/// A null SharedBlob converts to a BLOB wrapping IntPtr.Zero, built through BLOB's own
		/// IntPtr conversion, never to a null reference. Every conversion allocates a new wrapper
		/// around the current handle.
		/// </summary>
		public static implicit operator Blob.BLOB(SharedBlob obj) {
			return obj != null ? obj.Handle : IntPtr.Zero;
		}
	}
}
