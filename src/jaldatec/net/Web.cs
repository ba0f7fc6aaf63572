/*
 * Downloads URLs through Unity's WWW and reports through a Handler with data, progress and error.
 * A load registers its WWW under the URL in m_loaders, disposing any earlier loader for that URL,
 * adds a Cache record, and polls the loader each frame with Activity.Run until it times out, fails
 * or finishes. A poll ends once m_loaders no longer maps its URL to its own loader, which is how
 * Cancel and a newer load stop it. BeginForm and EndForm share one static form and URL, so a form
 * must be begun before it is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
using jaldatec.system;

namespace jaldatec.net {
	public class Web {


		/// <summary>
		/// One record per load, kept after the load ends until ClearCache removes it.
		/// </summary>
		public static List<Cache> cache;
		/// <summary>
		/// Current loader per URL; Dispose leaves the key mapped to null.
		/// </summary>
		private static Dictionary<string, WWW> m_loaders;
		static Web () {
			if(cache==null) cache = new List<Cache>();
			else cache.Clear();
			if(m_loaders==null) m_loaders = new Dictionary<string, WWW>();
			m_formURL = string.Empty;
		}
		
		/// <summary>
		/// Keeps only loads still in flight; RemoveAt(i--) steps back so the shifted element is
		/// still checked.
		/// </summary>
		public static void ClearCache () {
			for(int i=0; i<cache.Count; i++) {
				if(cache[i].progress >= 1) cache.RemoveAt(i--);
				else if(!string.IsNullOrEmpty(cache[i].error)) cache.RemoveAt(i--);
			}
		}
		
		private static WWWForm m_form;
		public static WWWForm form { get { return m_form; } }
		
		private static string m_formURL;

		public static void Cancel(string p_url) {
			Dispose(p_url, "Cancelled");
		}

		/// <summary>
		/// Nulling the slot makes the loader's poll see a different loader on its next tick and
		/// end.
		/// </summary>
		private static void Dispose(string p_url, string p_message) {
			if(!m_loaders.ContainsKey(p_url)) return;
			if(m_loaders[p_url]!=null) m_loaders[p_url].Dispose();
			m_loaders[p_url] = null;
		}

		public static WWW Load <T> (string p_url, Handler<T> p_callback, float p_timeout=0f) {
			var loader = new WWW(p_url);
			Load(loader, p_url, p_callback, p_timeout);
			return loader;
		}

		/// <summary>
		/// The callback gets the data at progress 1, or default(T) when progress is 0 with an
		/// error; progress reports in between are dropped.
		/// </summary>
		public static WWW Load <T> (string p_url, Action<T> p_callback, float p_timeout=0f) {
			return Load<T>(p_url, (d, p, e)=>{
				if(p >= 1) p_callback(d);
				if(p <= 0 && !string.IsNullOrEmpty(e)) p_callback(default(T));
			}, p_timeout);
		}

		private static WWW Load <T>(WWW p_loader, string p_url, Handler<T> p_callback, float p_timeout=0) {
			WWW loader = p_loader;
			var cacheEntry = new Cache(p_url);
			cacheEntry.loader = loader;

			// A new loader for a URL that already has one cancels the old, so only the latest
			// request reports.
			if(m_loaders.ContainsKey(p_url)) {
				if(m_loaders[p_url] != loader) Cancel(p_url);
			}

			m_loaders[p_url] = loader;
			cache.Add(cacheEntry);

			// Returning true keeps polling; returning false ends the activity.
			Activity.Run(a=>{
				if(!m_loaders.ContainsKey(p_url) || m_loaders[p_url] != loader) return false;
				var progress = loader.progress;
				var uplProgress = loader.uploadProgress;
				// Download progress, else upload progress while nothing has been downloaded, else
				// 0.
				var p = progress > 0 ? progress : uplProgress > 0 ? uplProgress : 0;

				// WATCHDOG 
				if(p_timeout > 0) { 
					// Elapsed counts seconds, so p_timeout is in seconds; it is checked before
					// errors and completion, so a timeout wins on the same tick. The handler is
					// not called here; only the cache entry records it.
					if(a.Elapsed >= p_timeout) {
						Dispose(p_url, "Time Out");
						cacheEntry.error = "Time Out";
						return false;
					}
				}

				// ERROR
				if(!string.IsNullOrEmpty(loader.error)) {
					cacheEntry.error = "Error: "+loader.error;
					cacheEntry.progress = 0;
					p_callback(default(T), 0, loader.error);
					Dispose(p_url, "Error: "+loader.error);
					return false;
				}
				
				// COMPLETE
				if(loader.isDone) {
					cacheEntry.progress = 1;
					// Converts by T; a T not listed stays default(T) but is still reported with
					// progress 1.
					T resut = default(T);
					if(typeof(T) == typeof(string)) resut = (T) (object) loader.text;
					if(typeof(T) == typeof(Texture2D)) resut = (T) (object) loader.texture;
					if(typeof(T) == typeof(Texture)) resut = (T) (object) loader.textureNonReadable;
					if(typeof(T) == typeof(XmlDocument)) { var doc = new XmlDocument(); 
						// With no XmlResolver the parser fetches no external DTDs or entities; a
						// parse failure is reported with progress 0 and the message.
						doc.XmlResolver = null;
						try { doc.LoadXml(loader.text); }
						catch(XmlException ex) {
							cacheEntry.error = "Error: "+ex.Message;
							cacheEntry.progress = 0;
							p_callback(default(T), 0, ex.Message);
							return false;
						}
						resut = (T) (object) doc;
					}
					if(typeof(T) == typeof(byte[])) resut = (T) (object) loader.bytes;
					if(typeof(T) == typeof(AudioClip)) resut = (T) (object) loader.audioClip;
					if(typeof(T) == typeof(AssetBundle)) resut = (T) (object) loader.assetBundle;
					if(typeof(T) == typeof(WWW)) resut = (T) (object) loader;

					p_callback(resut, 1, string.Empty);
					cacheEntry.data = resut;
					return false;
				}

				// PROGRESS
				if(p < 1) {
					p_callback(default(T), p, string.Empty);
					cacheEntry.progress = p;
					return true;
				}
				// Progress of 1 before isDone keeps polling without a report.
				return true;
			});
			return loader;
		}

		/// <summary>
		/// Writes the loaded value into p_target's property, or default(T) when the load fails.
		/// </summary>
		public static WWW Set <T> (object p_target, string p_property, string p_url, float p_timeout=0) {
			return Load <T> (p_url, (T d)=>{ jaldatec.system.Reflection<object>.Set(p_target, p_property, d); }, p_timeout);
		}

		/// <summary>
		/// Replaces any form begun earlier and keeps the URL for EndForm.
		/// </summary>
		public static WWWForm BeginForm (string p_url) {
			m_form = new WWWForm();
			m_formURL = p_url;
			return m_form;
		}

		/// <summary>
		/// Posts the form and URL from the last BeginForm, polled the same way as Load.
		/// </summary>
		public static WWW EndForm <T> (Handler<T> p_callback, float p_timeout=0) {
			var loader = new WWW(m_formURL, m_form);
			Load(loader, m_formURL, p_callback, p_timeout);
			return loader;
		}

		/// <summary>
		/// Progress runs from 0 to 1; error is empty unless the load or XML parse failed.
		/// </summary>
		public delegate void Handler<T> (T p_data, float p_progress, string p_error);
		/// <summary>
		/// Progress 1 marks success with data filled in; a non-empty error marks a failure.
		/// </summary>
		public class Cache {
			public string url;
			public object data;
			public byte[] bytes;
			public string bytesString;
			public bool  binary;
			public float progress;
			public string error;
			public WWW loader;
			
			public Cache(string p_url) {
				url = p_url;
				progress = 0;
				data = null;
				error = string.Empty;
				binary = false;
				bytesString = string.Empty;
			}
		}
	}
}
