/*
 * Implements IWebView with every method left empty, so callers can hold it like any web view while
 * each call does nothing.
 */
using UnityEngine;

namespace Valtatra.WebView{
	public class WebViewNull : IWebView
	{
		public WebViewNull(){
		}

		public void Init (string name){}

		public void Term (){}
		
		public void SetMargins (int left, int top, int right, int bottom){}
		
		public void SetVisibility (bool state){}
		
		public void LoadURL (string url){}
		
		public void EvaluateJS (string js){}
	}
}
