/*
 * Declares a web view's contract: init, teardown, margins, visibility, loading URLs, running
 * JavaScript.
 */
namespace Valtatra.WebView{
	public interface IWebView
	{
		void Init (string name);

		void Term ();

		void SetMargins (int left, int top, int right, int bottom);

		void SetVisibility (bool state);

		void LoadURL (string url);

		void EvaluateJS (string js);
	}
}
