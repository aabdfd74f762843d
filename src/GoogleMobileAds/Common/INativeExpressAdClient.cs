/*
 * Contract for a native express ad view client with the same shape as the banner client. The view
 * is created either at an AdPosition anchor or at x and y coordinates, then loaded with a request,
 * shown, hidden or destroyed. The same five lifecycle events report its progress.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    public interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(
            string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Overload that places the view at explicit x and y coordinates instead of an anchor.
        /// </summary>
        void CreateNativeExpressAdView(
             string adUnitId,
             AdSize adSize,
             int x,
             int y);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
