/*
 * Receives integer results for write-external-storage and coarse-location permission requests.
 */
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IPermissionGrantedListener
    {
        void writeExternalStorageResponse (int result);

        void accessCoarseLocationResponse (int result);
    }
}
