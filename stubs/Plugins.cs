// Plain stand-in for the game's plugins: Unity Ads (UnityEngine.Advertisements), Stan's Assets iOS Native StoreKit
// (SA.IOSNative.StoreKit, SA.Common.Models) with its PaymentManagerExample and GameCenterExample scripts, and the
// namespaces of UI Extensions, DOTween and Vectrosity, which the scripts import but never use. Nothing is shown, sold or sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using SA.Common.Models;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		public static bool isSupported { get; set; } = true;
		public static bool isInitialized { get; set; } = true;

		// No ad plays: the callback hears Finished at once.
		public static void Show(string placementId, ShowOptions options) {
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}

		internal static void ResetForHost() {
			isSupported = true;
			isInitialized = true;
		}
	}
}

namespace SA.Common.Models {
	public class Error {
		internal Error(int code, string message) {
			Code = code;
			Message = message;
		}

		public int Code { get; }
		public string Message { get; }
	}

	public class Result {
		internal Result() { }
		internal Result(Error error) { Error = error; }

		public Error Error { get; }
		public bool IsSucceeded => Error is null;
		public bool IsFailed => Error is not null;
	}
}

namespace SA.IOSNative.StoreKit {
	public class Product {
		public string Id { get; set; }
		public bool IsAvailable { get; set; }
	}

	public class PaymentManager {
		static PaymentManager instance;

		PaymentManager() { }

		public static PaymentManager Instance => instance ??= new PaymentManager();

		public static event Action<Result> OnStoreKitInitComplete;

		public bool IsStoreLoaded { get; private set; }
		public bool IsWaitingLoadResult { get; private set; }
		public bool IsInAppPurchasesEnabled { get; set; } = true;
		public List<Product> Products { get; } = new List<Product>();

		// Loads at once: success when in-app purchases are enabled, otherwise a failed Result (code 1).
		public void LoadStore(bool forceLoad) {
			IsWaitingLoadResult = true;
			Result result = IsInAppPurchasesEnabled ? new Result() : new Result(new Error(1, "In-App Purchases are disabled"));
			IsWaitingLoadResult = false;
			if (result.IsSucceeded) IsStoreLoaded = true;
			OnStoreKitInitComplete?.Invoke(result);
		}

		internal static void ResetForHost() {
			instance = null;
			OnStoreKitInitComplete = null;
		}
	}
}

// A namespace only reaches other assemblies through a type in it, hence the internal markers.
namespace UnityEngine.UI.Extensions {
	internal static class NamespaceMarker { }
}

namespace DG.Tweening {
	internal static class NamespaceMarker { }
}

namespace Vectrosity {
	internal static class NamespaceMarker { }
}

public static class PaymentManagerExample {
	public static void init() { }
}

public class GameCenterExample : MonoBehaviour {
	public void SubmitAchievements01(float percent) => Debug.Log("GameCenter: achievement 01 " + Percent(percent) + "%");
	public void SubmitAchievements03(float percent) => Debug.Log("GameCenter: achievement 03 " + Percent(percent) + "%");
	public void SubmitAchievements04(float percent) => Debug.Log("GameCenter: achievement 04 " + Percent(percent) + "%");
	public void ReportScores(long score) => Debug.Log("GameCenter: score " + score);

	static string Percent(float percent) => percent.ToString(CultureInfo.InvariantCulture);
}
