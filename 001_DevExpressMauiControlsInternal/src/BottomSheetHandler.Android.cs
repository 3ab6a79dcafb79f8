/*
 * Connects a cross-platform BottomSheet to an Android bottom sheet dialog, with the real UI held
 * by a DXBottomSheetDialog rather than the handler's native view. Property changes are routed
 * through UpdateValue to grouped Update methods, which copy values onto the dialog and convert
 * sizes to pixels with Context.ToPixels. State flows both ways: UpdateBottomSheetState pushes the
 * virtual State into the dialog, and the listener callbacks write native state changes back and
 * raise StateChanged. Close and CloseAsync set State to Hidden and store a callback or task that
 * OnDismiss completes and then clears.
 */
using System;
using System.Threading.Tasks;
using Android.Views;
using DevExpress.Android.Navigation.Tabs.Models;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using Google.Android.Material.BottomSheet;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using View = Android.Views.View;

namespace DevExpress.Maui.Controls.Internal {
    public class BottomSheetHandler : DXViewHandler<BottomSheet, View>, IDialogLifeCycleListener {
        /// <summary>
        /// Set when the automatic ratio could not be measured because the current page had no
        /// height yet; UpdateBottomSheetState clears it and retries the calculation before the next
        /// state change.
        /// </summary>
        private bool isRecalculateHalfExpandedRatioRequired;
        private IDisposable orientationChangedHandler;
        /// <summary>
        /// Completion actions stored by Close and CloseAsync, run and reset in OnDismiss; a later
        /// call replaces an earlier one still pending.
        /// </summary>
        private Action bottomSheetDismissedHandler;
        private TaskCompletionSource bottomSheetDismissedCompletionSource;

        internal DXBottomSheetDialog BottomSheetDialog { get; private set; }

        /// <summary>
        /// The dialog is built here with this handler as its lifecycle listener, while the returned
        /// EmptyView is only a placeholder native view for the handler.
        /// </summary>
        protected override View CreateNativeView() {
            BottomSheetDialog = new DXBottomSheetDialog(Context, this);
            return new EmptyView(Context);
        }

        /// <summary>
        /// All properties are pushed to the dialog once at connect; the orientation subscription
        /// returns a disposable that DisconnectHandler releases.
        /// </summary>
        protected override void ConnectHandler(View nativeView) {
            base.ConnectHandler(nativeView);
            InitializeProperties();
            VirtualView.InvalidateView += OnInvalidateView;
            orientationChangedHandler = ON.OrientationChanged<BottomSheet>(VirtualView, OrientationChanged);
        }

        protected override void DisconnectHandler(View nativeView) {
            // The dialog may already be disposed, for example by an earlier release, so it is
            // released and dropped only when still alive.
            if(!BottomSheetDialog.IsDisposed()) {
                BottomSheetDialog.Release();
                BottomSheetDialog = null;
            }
            VirtualView.InvalidateView -= OnInvalidateView;
            orientationChangedHandler.Dispose();
            base.DisconnectHandler(nativeView);
        }

        /// <summary>
        /// Each recognised property name maps to one group of updates; any other name only reaches
        /// base.UpdateValue, and nothing runs once the dialog is disposed.
        /// </summary>
        public override void UpdateValue(string property) {
            if(BottomSheetDialog.IsDisposed()) {
                return;
            }
            switch(property) {
                // New content replaces the container, after which the appearance values are
                // applied again.
                case "Content":
                    UpdateDialogContent();
                    UpdateAppearance();
                    break;
                case "GrabberColor":
                case "GrabberWidth":
                case "CornerRadius":
                case "GrabberOffset":
                case "GrabberHeight":
                case "BackgroundColor":
                case "ShowGrabber":
                    UpdateAppearance();
                    break;
                // Both names feed the half-expanded ratio, since the ratio is either measured from
                // content or taken as given.
                case "UpdateSizeToContent":
                case "HalfExpandedRatio":
                    UpdateHalfExpandedSize();
                    break;
                case "IsModal":
                case "AllowDismiss":
                case "AllowedState":
                    UpdateBehavior();
                    break;
                case "Padding":
                    UpdateLayout();
                    break;
            }
            base.UpdateValue(property);
        }

        void OnInvalidateView(object sender, DXViewInvalidateEventArgs e) {
            UpdateAppearance();
        }

        void InitializeProperties() {
            if(BottomSheetDialog.IsDisposed()) {
                return;
            }
            UpdateDialogContent();
            UpdateAppearance();
            UpdateHalfExpandedSize();
            UpdateBehavior();
            UpdateLayout();
        }

        /// <summary>
        /// A showing dialog is adjusted in place by recomputing the ratio and peek height; a hidden
        /// one is released and replaced by a fresh dialog that receives every property again.
        /// </summary>
        internal void OrientationChanged(BottomSheet sender) {
            if(BottomSheetDialog.IsDisposed()) {
                return;
            }
            if(BottomSheetDialog.IsShowing) {
                UpdateHalfExpandedSize();
                BottomSheetDialog.UpdatePeakHeight();
            } else {
                BottomSheetDialog.Release();
                BottomSheetDialog = new DXBottomSheetDialog(Context, this);
                InitializeProperties();
            }
        }

        void UpdateDialogContent() {
            if(BottomSheetDialog.IsDisposed()) {
                return;
            }
            // The previous container is disposed before the new one is assigned, so at most one
            // wrapper is held at a time.
            BottomSheetDialog.Content?.Dispose();
            if(VirtualView.Content == null) {
                BottomSheetDialog.Content = null;
                return;
            }
            BottomSheetDialog.Content = new DXViewContainer(Context, VirtualView.Content, null, null);
        }

        void UpdateAppearance() {
            if(BottomSheetDialog.IsDisposed()) {
                return;
            }
            BottomSheetDialog.BackgroundColor = VirtualView.ActualAppearance.BackgroundColor.ToAndroidColor();
            BottomSheetDialog.CornerRadius = Context.ToPixels(VirtualView.ActualAppearance.CornerRadius);
            BottomSheetDialog.GrabberColor = VirtualView.ActualAppearance.GrabberColor.ToAndroidColor();
            BottomSheetDialog.GrabberTopOffset = Context.ToPixels(VirtualView.GrabberOffset);
            BottomSheetDialog.GrabberWidth = Context.ToPixels(VirtualView.GrabberWidth);
            BottomSheetDialog.GrabberHeight = Context.ToPixels(VirtualView.GrabberHeight);
            BottomSheetDialog.ShowGrabber = VirtualView.ShowGrabber;
        }

        void UpdateBehavior() {
            if(BottomSheetDialog.IsDisposed()) {
                return;
            }
            BottomSheetDialog.AllowDismiss = VirtualView.AllowDismiss;
            BottomSheetDialog.IsModal = VirtualView.IsModal;
            BottomSheetDialog.AllowedState = VirtualView.AllowedState;
        }

        void UpdateLayout() {
            if(BottomSheetDialog.IsDisposed()) {
                return;
            }
            BottomSheetDialog.Padding = new Padding {
                Left = Context.ToPixels(VirtualView.ActualAppearance.Padding.Left),
                Right = Context.ToPixels(VirtualView.ActualAppearance.Padding.Right),
                Top = Context.ToPixels(VirtualView.ActualAppearance.Padding.Top),
                Bottom = Context.ToPixels(VirtualView.ActualAppearance.Padding.Bottom),
            };
        }

        /// <summary>
        /// For example, with UpdateSizeToContent false and HalfExpandedRatio 0.5 the dialog gets
        /// 0.5f; with it true the ratio comes from measuring the content.
        /// </summary>
        internal void UpdateHalfExpandedSize() {
            if(BottomSheetDialog.IsDisposed()) {
                return;
            }
            BottomSheetDialog.HalfExpandedRatio = VirtualView.UpdateSizeToContent ? (float)CalculateRatioAutomaticaly() : (float)VirtualView.HalfExpandedRatio;
        }

        /// <summary>
        /// Example: content measuring 300 with vertical padding 20 on an 800-high page gives 320 /
        /// 800 = 0.4; 900 + 20 on the same page clamps to 0.98. The result is 0.01 when there is no
        /// content or main page.
        /// </summary>
        double CalculateRatioAutomaticaly() {
            if(VirtualView.Content == null || Microsoft.Maui.Controls.Application.Current.MainPage == null) {
                return 0.01;
            }

            var currentPage = FindCurrentPage();
            if(currentPage == null || currentPage.Height <= 0) {
                // The page has not been laid out yet, so a minimal ratio is used for now and a
                // recalculation is requested.
                isRecalculateHalfExpandedRatioRequired = true;
                return 0.01;
            }

            // The content is measured at the page width with unbounded height, so it reports its
            // full natural height.
            var desiredSize = ((Microsoft.Maui.IView)VirtualView.Content).Measure(currentPage.Width, double.PositiveInfinity);
            var heightRatio = (desiredSize.Height + VirtualView.ActualAppearance.Padding.VerticalThickness) / currentPage.Height;
            return Math.Clamp(heightRatio, 0.01, 0.98);
        }

        /// <summary>
        /// In a Shell app the visible page is Shell.CurrentPage; otherwise MainPage itself is used.
        /// </summary>
        Page FindCurrentPage() {
            var mainPage = Microsoft.Maui.Controls.Application.Current.MainPage;
            if(mainPage is Shell shell) {
                return shell.CurrentPage;
            }
            return mainPage;
        }

        /// <summary>
        /// The switch reads VirtualView.State, not newState, and StateChanged is raised only when
        /// SetDialogState returns true.
        /// </summary>
        internal void UpdateBottomSheetState(BottomSheetState oldState, BottomSheetState newState) {
            if(BottomSheetDialog.IsDisposed()) {
                return;
            }
            // This retries the ratio that CalculateRatioAutomaticaly deferred when the page height
            // was still zero.
            if(isRecalculateHalfExpandedRatioRequired) {
                isRecalculateHalfExpandedRatioRequired = false;
                UpdateHalfExpandedSize();
            }
            switch(VirtualView.State) {
                case BottomSheetState.FullExpanded:
                    if(BottomSheetDialog.SetDialogState(BottomSheetBehavior.StateExpanded)) {
                        VirtualView.RaiseStateChanged(oldState, newState);
                    }
                    break;
                case BottomSheetState.HalfExpanded:
                    if(BottomSheetDialog.SetDialogState(BottomSheetBehavior.StateHalfExpanded)) {
                        VirtualView.RaiseStateChanged(oldState, newState);
                    }
                    break;
                case BottomSheetState.Hidden:
                    if(BottomSheetDialog.SetDialogState(BottomSheetBehavior.StateHidden)) {
                        VirtualView.RaiseStateChanged(oldState, newState);
                    }
                    break;
            }
        }

        /// <summary>
        /// Only hides the sheet; the stored handler runs later in OnDismiss.
        /// </summary>
        internal void Close(Action completionHandler = null) {
            bottomSheetDismissedHandler = completionHandler;
            VirtualView.State = BottomSheetState.Hidden;
        }

        /// <summary>
        /// The returned task completes when OnDismiss calls TrySetResult on this source.
        /// </summary>
        internal Task CloseAsync() {
            bottomSheetDismissedCompletionSource = new TaskCompletionSource();
            VirtualView.State = BottomSheetState.Hidden;
            return bottomSheetDismissedCompletionSource.Task;
        }

        /// <summary>
        /// These lifecycle callbacks need no work in this handler.
        /// </summary>
        public void OnCreate() {
        }

        public void OnShow() {
        }

        public void OnSlide(float slideOffset) {
        }

        /// <summary>
        /// Maps native states back to virtual ones, treating Collapsed as HalfExpanded; each guard
        /// means StateChanged is raised only when the virtual state actually changes.
        /// </summary>
        public void OnStateChanged(int bottomSheetState) {
            switch(bottomSheetState) {
                case BottomSheetBehavior.StateExpanded:
                    if(VirtualView.State != BottomSheetState.FullExpanded) {
                        var oldState = VirtualView.State;
                        VirtualView.State = BottomSheetState.FullExpanded;
                        VirtualView.RaiseStateChanged(oldState, VirtualView.State);
                    }
                    break;
                case BottomSheetBehavior.StateHalfExpanded:
                case BottomSheetBehavior.StateCollapsed:
                    if(VirtualView.State != BottomSheetState.HalfExpanded) {
                        var oldState = VirtualView.State;
                        VirtualView.State = BottomSheetState.HalfExpanded;
                        VirtualView.RaiseStateChanged(oldState, VirtualView.State);
                    }
                    break;
                case BottomSheetBehavior.StateHidden:
                    if(VirtualView.State != BottomSheetState.Hidden) {
                        var oldState = VirtualView.State;
                        VirtualView.State = BottomSheetState.Hidden;
                        VirtualView.RaiseStateChanged(oldState, VirtualView.State);
                    }
                    break;
            }
        }

        /// <summary>
        /// Cancelling only marks the sheet Hidden; completion callbacks wait for OnDismiss.
        /// </summary>
        public void OnCancel() {
            VirtualView.State = BottomSheetState.Hidden;
        }

        /// <summary>
        /// Each stored callback and task is cleared after use, so each runs or completes at most
        /// once; TrySetResult does not throw if the task is already complete.
        /// </summary>
        public void OnDismiss() {
            bottomSheetDismissedHandler?.Invoke();
            bottomSheetDismissedHandler = null;
            bottomSheetDismissedCompletionSource?.TrySetResult();
            bottomSheetDismissedCompletionSource = null;
        }
    }
    /// <summary>
    /// A bare Android view with no content, used only so the handler has a native view while the
    /// dialog shows the sheet.
    /// </summary>
    class EmptyView : View {
        public EmptyView(global::Android.Content.Context context) : base(context) {

        }
    }
}
