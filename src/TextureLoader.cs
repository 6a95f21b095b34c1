/*
 * Keeps a scene-surviving singleton that loads textures by path and caches them. It applies them
 * to UITextures or renderers and calls back the requester. Requests wait in _queueToLoad, and the
 * Start coroutine moves one per frame into _queueLoading through CorLoadTexture. That coroutine
 * loads the asset by bare file name, copies it, and hands it to AfterLoad, which caches it under
 * its path and runs every waiting callback. A second request for a path already queued is merged
 * into the existing request, and a cached path is served at once. The cache tracks an estimated
 * size in MB and can be cleared fully, or by its older half, while permanent and tag-exempt
 * entries are kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using EDJson;

public class TextureLoader : MonoBehaviour
{
	private static TextureLoader _instance = null;

	public float maxBufferSize = 20.0f;
	/// <summary>
	/// When set, the next CheckLoad clears every non-permanent cached texture.
	/// </summary>
	public bool clearBuffer = false;
	/// <summary>
	/// Running total of txtSize over cached entries, in estimated MB.
	/// </summary>
	public float curBufferSize = 0;
	public delegate void OnLoadFinished(StTxtResponse st);

	public float CurBufferSize
	{
		get
		{
			return curBufferSize;
		}
		set
		{
			curBufferSize = value;
		}
	}
	public UILabel labelInfo;
	private List<StTxtRequest> _queueToLoad = new List<StTxtRequest>();
	private List<StTxtRequest> _queueLoading = new List<StTxtRequest>();
	/// <summary>
	/// Cache keyed by the requested path.
	/// </summary>
	private Dictionary<string, StTxtLoaded> _dicLoaded = new Dictionary<string, StTxtLoaded>();

	/// <summary>
	/// Increasing counter; a higher id means the entry was loaded or reused more recently, which
	/// ClearBufferWithHalfOld uses to pick old entries.
	/// </summary>
	private int _txtId = 0;

	//跳过下一次检查
	public bool jumpOneCheck = false;

	void test()
	{
		for (int i = 0; i < 5; i++)
		{
			string p = "c" + (i + 1) + ".jpg";
			BeginLoad(null, p, onTest);
		}

		for (int i = 0; i < 10; i++)
		{
			string p = "home.jpg";
			BeginLoad(null, p, onTest);
		}
	}

	void onTest(StTxtResponse st)
	{
		Debug.LogError(st.data.path);
	}

	/// <summary>
	/// Once set on quit, getInstance returns null instead of creating a new loader during shutdown.
	/// </summary>
	private static bool isAppQuit = false;
	IEnumerator Start()
	{
		CurBufferSize = 0;
		clearBuffer = false;

		// Runs for the object's lifetime; each frame either starts one queued load or consumes a
		// jumpOneCheck skip.
		while (true)
		{
			if (jumpOneCheck)
			{
				jumpOneCheck = false;
			}
			else
			{
                CheckLoad();
			}
			yield return 0;
		}
	}

	//===静态方法
	public static TextureLoader getInstance()
	{
		if (TextureLoader.isAppQuit)
			return null;

		if (_instance == null)
		{
			GameObject goOper = Instantiate(Resources.Load("ScenePrefabs/Common/纹理加载器")) as GameObject;
			// DontDestroyOnLoad keeps the loader and its cache across scene changes.
			DontDestroyOnLoad(goOper);
			_instance = goOper.GetComponent<TextureLoader>();
		}

		return _instance;
	}

    /// <summary>
    /// Gives every child Renderer its own new material shown opaque black until the texture
    /// arrives, then assigns the texture and tints it white. onFinished runs once per renderer, not
    /// once in total.
    /// </summary>
    public static void BeginLoadToRender(GameObject renderGo, string imagePath, OnLoadFinished onFinished = null, string tag="")
    {
        Renderer[] listr = renderGo.GetComponentsInChildren<Renderer>();

        for (int i = 0; i < listr.Length; i++)
        {
            Renderer render = listr[i];

            if (render != null)
            {
                Material matDefault = new Material(Shader.Find("Effect/Unlit/TransparentCullOff"));

                render.material = matDefault;
                render.material.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);

                TextureLoader.BeginLoad(null, imagePath, (StTxtResponse rst) => {
                    // The renderer may have been destroyed before the load finishes, so it is
                    // checked again here.
                    if (render != null && matDefault != null)
                    {
                        matDefault.mainTexture = rst.data.txt;
                        render.material = matDefault;
                        render.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    }

                    if (onFinished != null)
                    {
                        onFinished(rst);
                    }
                }, false, false, tag);
            }
            else
            {
                Debug.LogError("这个物体没有Renderer脚本");
            }
        }
    }

    public static void BeginLoad(GameObject go, string imagePath, OnLoadFinished cb = null,bool isPermanent=false, bool isNeedLoadBigTexture=false, string tag="")
    {
        BeginLoad(go, imagePath, false, 0, cb, isPermanent, isNeedLoadBigTexture, tag);
    }

	public static void BeginLoad(GameObject go, string imagePath, bool autoDestroy,float durationShowAlpha, OnLoadFinished cb, bool isPermanent=false, bool isNeedLoadBigTexture=false, string tag="")
	{
        if (isNeedLoadBigTexture)
        {
            // Replace changes every dot, not just the extension: "ui/bg.jpg" becomes
            // "ui/bg_x.jpg", and "a.b/c.jpg" becomes "a_x.b/c_x.jpg".
            imagePath = imagePath.Replace(".", "_x.");
        }
		getInstance().BeginLoadTexture(go, imagePath, autoDestroy, durationShowAlpha, cb, isPermanent, tag);
	}

    public static void BeginPreloadToCache(string imagePath, bool showWait,OnLoadFinished cb,bool isPermanent=false)
	{
		if (showWait)
		{
			AlertManager.ShowLoading(true);
			// Skips the next frame's CheckLoad.
			getInstance().jumpOneCheck = true;
		}

        BeginLoad(null, imagePath, (StTxtResponse rst) =>
		{
            if (showWait)
            {
                AlertManager.ShowLoading(false);
            }
			getInstance().safeCallBack(null, cb, rst.data);
		},isPermanent);
	}

	public static void BeginPreloadToCache(List<string> imagePaths, bool showWait,OnLoadFinished cb,bool isPermanent=false)
	{
		// An empty list returns at once without calling cb or showing the overlay.
		if (imagePaths.Count == 0)
			return;
		
        if (showWait)
        {
            AlertManager.ShowLoading(true);
            getInstance().jumpOneCheck = true;
        }

		// finishCount is shared by all the lambdas; with three paths cb runs three times and the
		// overlay is hidden on the third completion.
		int finishCount = 0;
		for (int i = 0; i < imagePaths.Count; i++)
		{
            BeginLoad(null, imagePaths[i], (StTxtResponse rst) =>
			{
				finishCount++;
				if (finishCount >= imagePaths.Count)
				{
					if (showWait)
					{
						AlertManager.ShowLoading(false);
					}
				}

				getInstance().safeCallBack(null, cb, rst.data); 

            },isPermanent);
		}
	}

	//直接从内存载入图片到UITexture
	public static void SetWithCachedTexture(GameObject go, string imagePath, OnLoadFinished cb=null)
	{
        BeginLoad(go, imagePath,cb);
	}

	//清空内存缓存纹理
    public static void ClearCache(bool isAllOrHalf,List<string> withoutTags=null)
	{
        // Null means no tag is exempt from clearing.
        if(withoutTags==null)
            withoutTags= new List<string>();

        // True removes every non-permanent entry; false removes the older half of them.
        if(isAllOrHalf)
        {
            getInstance().ClearBuffer(withoutTags);
        }
        else
            getInstance().ClearBufferWithHalfOld(withoutTags);
	}

	//=======外部调用独立方法
	//外部请求图片
    public void BeginLoadTexture(GameObject go, string path, bool autoDestroy, float durationShowAlpha, OnLoadFinished cb, bool isPermanent = false, string tag = "")
	{
		//先隐藏这个物体
		if (go != null)
		{
			// The object stays hidden until setTexture activates it, which happens only when a
			// texture was loaded.
			go.SetActive(false);

			//开启自动销毁协程
			if (autoDestroy)
			{
				TextureAutoOperator.AutoDestroy(go, path);
			}

			//开启自动逐渐显示协程
			if (durationShowAlpha != 0)
			{
				TextureAutoOperator.AutoShowAlpha(go, durationShowAlpha);
			}

			//如果这个物体上绑定的图片还没加载，将其停止
			AbortIfIsLoading(go);
		}

		//如果本地已存在，直接将其渲染到输出的物体上
		if (isExisted(path))
		{
            // getExisted also gives the entry a fresh id, marking it as recently used.
            StTxtLoaded st = getExisted(path);
            // A cache hit can make a texture permanent, but a later non-permanent request does not
            // make a permanent texture clearable.
            st.request.isPermanent = st.request.isPermanent || isPermanent;
			// On a cache hit the texture is applied and cb runs synchronously inside this call.
			safeCallBack(go, cb, st);
		}
		else
		{
			if (isLoading(path))
			{
				// Joins the existing request so the path is loaded once and every requester is
				// called back.
				addCallBack(go, path, cb);
			}
			else
			{

				StTxtRequest stReq = new StTxtRequest();
				// gameObjects and cbs are parallel lists; index i of each belongs to the same
				// requester, and the object may be null.
				stReq.gameObjects = new List<GameObject>();
				stReq.gameObjects.Add(go);
				stReq.path = path;
				stReq.cbs = new List<OnLoadFinished>();
				stReq.cbs.Add(cb);
                stReq.isPermanent = isPermanent;
                stReq.tag = tag;
				_queueToLoad.Add(stReq);
			}
		}
	}


	private bool isLoading(string path)
	{
		for (int i = 0; i < _queueToLoad.Count; i++)
		{
			if (_queueToLoad[i].path == path)
			{
				return true;
			}
		}

		for (int i = 0; i < _queueLoading.Count; i++)
		{
			if (_queueLoading[i].path == path)
			{
				return true;
			}
		}

		return false;
	}

    //是否有贴图正在加载
    public bool hasLoadingTextures
    {
        get
        {
            return _queueToLoad.Count != 0 || _queueLoading.Count != 0;
        }
    }

	/// <summary>
	/// Removes at most one matching request per queue, and only when this object is its sole
	/// target. Removing one from _queueLoading makes AfterLoad destroy its texture instead of
	/// caching it.
	/// </summary>
	public void AbortIfIsLoading(GameObject go)
	{
		for (int i = 0; i < _queueToLoad.Count; i++)
		{
			StTxtRequest sts = _queueToLoad[i];
			if (sts.gameObjects.Contains(go) && sts.gameObjects.Count == 1)
			{
				_queueToLoad.Remove(sts);
				break;
			}
		}
		for (int i = 0; i < _queueLoading.Count; i++)
		{
			StTxtRequest sts = _queueLoading[i];
			if (sts.gameObjects.Contains(go) && sts.gameObjects.Count == 1)
			{
				_queueLoading.Remove(sts);
				break;
			}
		}
	}

	/// <summary>
	/// Appends to both parallel lists together so their indexes stay aligned.
	/// </summary>
	private void addCallBack(GameObject go, string path, OnLoadFinished cb)
	{
		for (int i = 0; i < _queueToLoad.Count; i++)
		{
			if (_queueToLoad[i].path == path)
			{
				_queueToLoad[i].gameObjects.Add(go);
				_queueToLoad[i].cbs.Add(cb);
			}
		}
		for (int i = 0; i < _queueLoading.Count; i++)
		{
			if (_queueLoading[i].path == path)
			{
				_queueLoading[i].gameObjects.Add(go);
				_queueLoading[i].cbs.Add(cb);
			}
		}
	}

	public bool isExisted(string path)
	{
		return _dicLoaded.ContainsKey(path);
	}


	private StTxtLoaded getExisted(string path)
	{
		resetLoadedTxtId(path);
		return _dicLoaded[path];
	}

	private int getNewId()
	{
		return _txtId++;
	}
	//载入后就是使用状态
    private void resetLoadedTxtId(string path)
	{
        // The updated entry is written back into the dictionary.
        if (_dicLoaded.ContainsKey(path))
        {
            StTxtLoaded stLoaded = _dicLoaded[path];
            stLoaded.id = getNewId();
            _dicLoaded[path]=stLoaded;
        }
	}

	//每一帧载入一张贴图
	private void CheckLoad()
	{
		if (clearBuffer)
		{
			clearBuffer = false;
			ClearBuffer(new List<string>());
		}
		if (_queueToLoad.Count != 0)
		{
			StTxtRequest stReq = _queueToLoad[0];
			_queueToLoad.RemoveAt(0);
			StartCoroutine(CorLoadTexture(stReq));
		}
	}

	//强制将所有贴图都立即载入
	public void CheckLoadAllImmdietely()
	{
		// The count is taken first because each CheckLoad removes a request. Each started
		// coroutine runs up to its first yield, so every queued texture reaches AfterLoad before
		// this returns.
		int originalCount = _queueToLoad.Count;
		for (int i = 0; i < originalCount; i++)
		{
			CheckLoad();
		}
	}

	IEnumerator CorLoadTexture(StTxtRequest stReq)
	{
		_queueLoading.Add(stReq);
		//如果还没加载，则加载文件贴图，并挂到物体上进行渲染
		Texture txt = null;
		

		string ex = Path.GetExtension(stReq.path);
		string realReqPath = stReq.path;
		if (!string.IsNullOrEmpty(ex))
		{
			// Removes every occurrence of the extension text, so "bg/home.jpg" becomes "bg/home",
			// and GetFileName then keeps only "home"; folders are not part of the lookup.
			realReqPath = realReqPath.Replace(ex, string.Empty);
		}

		string filename = Path.GetFileName(realReqPath);

		UnityEngine.Object uo = ResourceLoader.LoadFromAll(filename, typeof(Texture), false);
		if (uo != null)
		{

			// The cache owns this copy, which is the object DestroyTexture later destroys.
			txt = UnityEngine.Object.Instantiate(uo) as Texture;
		}

        AfterLoad(stReq, txt);
       yield return 0;
	}

	/// <summary>
	/// A request missing from _queueLoading was aborted, so its texture is destroyed and no
	/// callbacks run. A null texture is not cached, but callbacks still run with it. If the path is
	/// already cached, callers get that cached entry rather than the new one.
	/// </summary>
	private void AfterLoad(StTxtRequest stReq, Texture txt)
	{
        if (this._queueLoading.Contains(stReq)) {
            this._queueLoading.Remove (stReq);
            StTxtLoaded st = new StTxtLoaded ();
            st.request = stReq;
            st.id = getNewId ();
            st.path = stReq.path;
            st.txt = txt;
            st.txtSize = caculateSize (txt);
            st.releaseCount = 0;

            if (txt != null)
            {
                this.AddToBuffer (stReq, st);
            }

            //回调事件
            for (int i = 0; i < stReq.cbs.Count; i++)
            {
                if (_dicLoaded.ContainsKey(stReq.path))
                    safeCallBack (stReq.gameObjects [i], stReq.cbs [i], _dicLoaded[stReq.path]);
                else
                    safeCallBack (stReq.gameObjects [i], stReq.cbs [i], st);
            }
        } else {
        //被中断，释放贴图
            this.DestroyTexture (txt);
        }
	}

	void DestroyTexture(Texture txt)
	{
		Destroy(txt);
	}
    public void safeCallBack(GameObject go, OnLoadFinished cb, StTxtLoaded st)
   {
       // Applies the texture to the object first, then passes the object and the entry to cb.
       Common.SafeCall(delegate {
           setTexture(go, st);
           if (cb != null)
           {
               StTxtResponse s = new StTxtResponse();
               s.gameObject = go;
               s.data = st;
               cb(s);
           }
       });
   }

	public void setTexture(GameObject go, StTxtLoaded st)
	{
		// Only an object with a texture is activated, and only a UITexture on it is assigned. Each
		// assignment raises releaseCount and writes the entry back to the cache.
		if (go != null && st.txt != null)
        {
			go.SetActive(true);
			UITexture ut = go.GetComponent<UITexture>();
            if (ut != null)
            {
                ut.mainTexture = st.txt;
                st.releaseCount++;
                _dicLoaded[st.path] = st;
            }
		}
	}


	private int caculateRealPixel(int pixel)
	{
		if (pixel <= 0)
			return 0;
		
		// Rounds up to a power of two: 300 gives log2 of about 8.23, ceiling 9, result 512.
		return (int)Mathf.Pow(2.0f, Mathf.CeilToInt(Mathf.Log(pixel, 2.0f)));
	}

	private float caculateSize(Texture txt)
	{

		if (txt == null)
			return 0;

		int realW = caculateRealPixel(txt.width);
		int realH = caculateRealPixel(txt.height);

		int realPixel = realW * realH;

		// A 300x200 texture counts as 512x256 = 131072 pixels at 4 bytes, 524288 bytes, 0.5 MB.
		float realMb = (float)((realPixel * 4) / (1024.0f * 1024.0f));

		return realMb;
	}

	private void AddToBuffer(StTxtRequest stReq, StTxtLoaded stLoaded)
	{
		// A duplicate path is logged and not added, so its size is not counted twice.
		if (_dicLoaded.ContainsKey(stReq.path))
			Debug.LogError("错误：已有纹理！");
		else
		{
			_dicLoaded.Add(stReq.path, stLoaded);
			CurBufferSize += stLoaded.txtSize;
		}
	}

	public void RemoveFromBufferByPath(string path, bool careReleaseCount=false)
	{
		if (isExisted(path))
		{
			StTxtLoaded st = _dicLoaded[path];
			// With careReleaseCount the entry survives while users remain: after two UITexture
			// assignments the count is 2, and one call leaves it at 1 and returns.
			st.releaseCount--;
			_dicLoaded[path] = st;
			if (careReleaseCount)
			{
				if (st.releaseCount > 0)
					return;
			}


			if (_dicLoaded[path].txt != null)
				DestroyTexture(_dicLoaded[path].txt);

			CurBufferSize -= _dicLoaded[path].txtSize;
			_dicLoaded.Remove(path);
		}
	}

	private void RemoveFromBufferByIds(List<int> ids)
	{
		for (int i = 0; i < ids.Count; i++)
		{
			string key = string.Empty;
			// Finds the path whose entry carries this id.
			foreach (KeyValuePair<string, StTxtLoaded> kv in _dicLoaded)
			{
				if (ids[i] == kv.Value.id)
				{
					key = kv.Value.path;
					break;
				}
			}
			RemoveFromBufferByPath(key);
		}
	}

	private void ClearBuffer(List<string> withoutTag)
	{
		// Keys are collected first and removed after the loop because the dictionary cannot change
		// during enumeration.
		List<string> deleKeys = new List<string>();
		
		foreach (KeyValuePair<string, StTxtLoaded> kv in _dicLoaded)
		{
			StTxtLoaded st = kv.Value;
			if (!st.request.isPermanent  && !withoutTag.Contains(st.request.tag))
            {
                if (st.txt != null)
                {
                    DestroyTexture(kv.Value.txt);                    
                }

                CurBufferSize -= st.txtSize;
                deleKeys.Add(kv.Key);
			}
		}

		for (int i = 0; i < deleKeys.Count; i++)
		{
			_dicLoaded.Remove(deleKeys[i]);
		}
	}


	private void ClearBufferWithHalfOld(List<string> withoutTag)
	{
		List<int> ids = new List<int>();
		foreach (KeyValuePair<string, StTxtLoaded> kv in _dicLoaded)
		{
			StTxtLoaded st = kv.Value;
			if (!st.request.isPermanent)
            {
				if (!withoutTag.Contains(st.request.tag))
					ids.Add(kv.Value.id);
			}
		}

		ids.Sort(sortAsc);//从小到大
		Debug.Log("所有纹理id：" + Json.Serialize(ids));
		// Keeps the lowest, oldest half, rounded down: ids 3, 7, 1, 9, 4 sort to 1, 3, 4, 7, 9 and
		// ids 1 and 3 are removed; a single entry removes nothing.
		ids = ids.GetRange(0, ids.Count / 2);//释放id栈里面的2分之一
		Debug.Log("清理id：" + Json.Serialize(ids));
		RemoveFromBufferByIds(ids);
	}

	/// <summary>
	/// Ascending comparison for the id list.
	/// </summary>
	public static int sortAsc(int a, int b)
	{
		if (a > b)
		{
			return 1;
		}
		else if (a < b)
		{
			return -1;
		}

		return 0;
	}


	void OnApplicationQuit()
	{
		TextureLoader.isAppQuit = true;
	}
}
