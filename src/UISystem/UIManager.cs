/*
 * Keeps two stacks of UI screens, main UIs and SubUIs, and runs every open and close as a
 * coroutine. The last entry of each list is the current screen. Public open and close calls do
 * nothing while the matching lock flag is set; otherwise they start a coroutine that holds the
 * lock until it finishes. Opening a main UI first closes all SubUIs, drops preloaded SubUIs and
 * closes the current main, then reuses or loads the target and opens any requested SubUIs. SubUIs
 * are parented to per-level roots that are created on demand. Static helpers turn network errors
 * and messages into message-box SubUIs.
 */
namespace UISystem
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// UI 진행 매니져
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and null before then; the instance from the last Awake wins.
        /// </summary>
        private static UIManager instance_ = null;               // singleton instance
        public static UIManager Instance
        {
            get
            {
                return instance_;
            }
        }

        /// <summary>
        /// Read from this same GameObject in Awake; its manual size also sets the screen
        /// resolution.
        /// </summary>
        private UIRoot uiRoot_;
        [SerializeField] private Camera uiCamera_	= null;       // UI ROOT의 UI CAMERRA
        [SerializeField] private OutputText outputText_ = null; // 출력용 텍스트

        [SerializeField] private Transform mainUIRoot_ = null;		// UI ROOT 에 추가될 MAIN UI ROOT
        /// <summary>
        /// One root per SubUI nesting level: index i parents the SubUIs whose SubUIIndex_ is i. The
        /// list grows in GetCurSubUIRootIndex, and new roots copy the parent of entry 0, so the
        /// inspector must supply at least one root.
        /// </summary>
        [SerializeField] private List<Transform> m_SubUIRootList = null;		// UI ROOT 에 추가될 SUB UI ROOT
        [SerializeField] private Transform toolTipUIRoot_ = null;	// UI ROOT 에 추가될 TOOLTIP UI ROOT
        [SerializeField] private Transform screenOutPanel_ = null;	// UI ROOT 에 추가될 ScreenOutPanel

        [SerializeField] public MyData.Data.eLanguageType langaugeType_ = MyData.Data.eLanguageType.EN;

        /// <summary>
        /// Each added SubUI root's panel depth is this much above the root of the current SubUI, so
        /// deeper levels draw on top.
        /// </summary>
        private readonly int ROOT_INC_DEPTH = 100;

        /// <summary>
        /// Used as a stack: the last element is the current main UI. PreLoadMainUI inserts just
        /// below the top, and CloseMainUI_Coroutine moves kept entries to the bottom.
        /// </summary>
        private List<MainUIBase> m_MainUIList = new List<MainUIBase>();  // MAIN UI 관리 리스트
        private List<SubUIBase> m_SubUIList = new List<SubUIBase>();     // SUB UI 관리 리스트

        /// <summary>
        /// True for the whole of a main open or close coroutine; OpenMainUI returns false and
        /// CloseMainUI returns early while it is set.
        /// </summary>
        private bool m_IsMainUILock = false;				// MAIN UI 관련 Function 에 CALL CASE 되지 않게 예외 처리
        /// <summary>
        /// True only while a main open that was also asked to open SubUIs is running.
        /// </summary>
        public bool IsMainUILockWithSubUI { get; private set; } = false;	// MainUI가 SubUI와 함께 Lock 여부

        /// <summary>
        /// Set by the SubUI open and close coroutines. Main transitions call those coroutines
        /// directly, so they are not stopped by this flag.
        /// </summary>
        private bool m_IsSubUILock = false;					// SUB UI 관련 Function 에 CALL CASE 되지 않게 예외 처리		

        /// <summary>
        /// Holds at most one disabled instance per type. It is emptied on every main open, and an
        /// entry is taken out when that SubUI is opened.
        /// </summary>
        private Dictionary<eSubUI, SubUIBase> m_PreLoadSubUIDic = new Dictionary<eSubUI, SubUIBase>(); // 미리 로드된 SubUI 관리

        private void Awake()
        {
            instance_ = this;
            // Keeps the manager and its UI hierarchy alive across scene loads.
            DontDestroyOnLoad(this.gameObject);

            this.uiRoot_ = GetComponent<UIRoot>();
            this.uiRoot_.manualWidth = Values.GetUIWidth();
            this.uiRoot_.manualHeight = Values.GetUIHeight();

            // The last argument requests fullscreen at the UI's design size.
            Screen.SetResolution(this.uiRoot_.manualWidth, this.uiRoot_.manualHeight, true);
        }

        public Camera GetMainUICamera()
        {
            return uiCamera_;
        }

        /// <summary>
        /// 출력 문구 (출력용 Text에 int형 문자 넣기)
        /// </summary>
        /// <param name="id"></param>
        public void SetDbgCode(int id)
        {
            // The Unity object test is false for an unassigned or destroyed text, so the debug
            // output is optional.
            if (outputText_)
            {
               outputText_.SetText(id.ToString());
            }
        }

        public void SetDbgCode(string msg)
        {
            if (outputText_)
            {
                outputText_.SetText(msg);
            }
        }

        public Transform GetMainUIRoot()
        {
            return mainUIRoot_;
        }

        private int GetCurSubUIRootIndex()
        {
            // The next SubUI goes one level above the current one, or at level 0 when none is
            // open. If that level has no root yet, a new root is loaded, placed under the same
            // parent as the first root with its transform reset, and added. Example: the current
            // SubUI is at level 1 and the list holds 2 roots, so listIndex is 2; a new root is
            // added at depth (level 1 depth + 100) and index 2 is returned.
            int listIndex = 0;
            var subUI = GetCurSubUI();
            if (subUI != null)
            {
                listIndex = subUI.SubUIIndex_ + 1;
            }

            if (m_SubUIRootList.Count <= listIndex)
            {
                Transform tran = ResourceManager.Instance.LoadSubUIRoot();

                tran.parent = m_SubUIRootList[0].parent;
                tran.localPosition = Values.vector3Zero_;
                tran.localScale = Values.vector3One_;
                tran.localRotation = Values.rotateZero_;

                var newPanel = tran.GetComponent<UIPanel>();
                newPanel.depth = m_SubUIRootList[subUI.SubUIIndex_].GetComponent<UIPanel>().depth + ROOT_INC_DEPTH;
                m_SubUIRootList.Add(tran);

                listIndex = m_SubUIRootList.Count - 1;
            }

            return listIndex;
        }

        public Transform GetToolTipUIRoot()
        {
            return toolTipUIRoot_;
        }

        public Transform GetScreenOutPanel()
        {
            return screenOutPanel_;
        }

        /// <summary>
        /// MainUI가 LOCK 되어있는 지 여부 반환 함수
        /// </summary>
        /// <returns></returns>
        public bool IsMainUILock { get { return m_IsMainUILock; } }

        #region MAIN UI 관련 함수


        /// <summary>
        /// MainUI 인스턴스화 공통 처리 함수
        /// </summary>
        /// <param name="_mainUI"></param>
        /// <param name="_uiValue"></param>
        /// <param name="_useFade"></param>
        /// <param name="subUIs_"></param>
        /// <returns></returns>
        public bool OpenMainUI(eMainUI _mainUI, UIValueBase _uiValue = null, bool _useFade = true, params OpenSubUIValue[] subUIs_)
        {
            // A true result only means the coroutine started; a failed load is reported later
            // through the log.
            if (m_IsMainUILock)
            {
                return false;
            }

            StartCoroutine(OpenMainUI_Coroutine(_mainUI, _uiValue, _useFade, subUIs_));
            return true;
        }

        /// <summary>
        /// MainUI를 연다
        /// </summary>
        /// <param name="eUI"></param>
        /// <param name="cValue"></param>
        /// <param name="IsFade"></param>
        /// <param name="cOpenSubUI"></param>
        /// <returns></returns>
        private IEnumerator OpenMainUI_Coroutine(eMainUI eUI, UIValueBase cValue, bool IsFade, params OpenSubUIValue[] cOpenSubUI)
        {
            // Held for the whole transition and cleared at the end, or when the UI fails to load.
            m_IsMainUILock = true;

            {
                if (cOpenSubUI.Length >= 1)
                {
                    // Requested SubUIs are opened at the end of this same coroutine, so this flag
                    // covers them too.
                    IsMainUILockWithSubUI = true;
                }
            }


            if (IsFade == true)
            {
                // The fade cover goes up before anything changes and comes down only after the new
                // main and its SubUIs have opened.
                yield return StartCoroutine(uBlind.Instance.Show_Coroutine());
            }

            yield return null;

            #region 하위 UI 모두 제거
            
            // No next SubUI is passed, so after the SubUIs are gone this close calls OnReopen on
            // the current main UI, just before that main UI is closed below.
            yield return StartCoroutine(CloseSubUI_Coroutine(m_SubUIList.Count, null));

            #endregion

            #region SubUI PreLoad를 위해 임시 보관된 UI들 제거
            
            // Preloaded SubUIs belong to the outgoing screen and are destroyed on every main
            // change.
            DestroyPreLoadSubUI();
            
            #endregion

            #region 현재 MainUI 제거
            {
                MainUIBase cCurrMainUI = GetCurMainUI();
                if (cCurrMainUI != null)
                {
                    // A main UI that is not destroyed at close stays in the list, disabled, where
                    // FindMainUI can reuse it.
                    yield return StartCoroutine(cCurrMainUI.OnClose());
                    cCurrMainUI.DisableUI();

                    if (cCurrMainUI.IsDestroyAtClose())
                    {
                        DestroyMainUI(cCurrMainUI);
                    }
                }
            }
            #endregion

            #region MainUI가 변경될 경우 불필요 메모리 해제
            // These four targets unload cached resources after the old main UI has closed and
            // before the next one is loaded.
            switch (eUI)
            {
                case eMainUI.MU_LOBBY_TO_RACE:
                case eMainUI.MU_RACE_TO_LOBBY:
                case eMainUI.MU_LOAD_TUTORIAL_RACE:
                case eMainUI.MU_LOADLOBBY:
                    {
                        ResourceManager.Instance.UnLoadRes();
                    }
                    break;
            }
            #endregion

            #region 타겟 MainUI가 존재하는 지 FIND 후 없으면 LOAD
            // An existing instance of this type is reused, even one buried lower in the list, and
            // is moved to the top, so GetCurMainUI returns it.
            MainUIBase cNextMainUI = FindMainUI(eUI);
            if (cNextMainUI == null)
            {
                cNextMainUI = ResourceManager.Instance.LoadMainUI(eUI);
                if (cNextMainUI != null)
                {
                    cNextMainUI.SetParent(mainUIRoot_);
                    m_MainUIList.Add(cNextMainUI);
                }
            }
            else
            {
                m_MainUIList.Remove(cNextMainUI);
                m_MainUIList.Add(cNextMainUI);
            }

            // On a failed load the old main UI stays closed and disabled; the fade is lifted and
            // both flags are cleared so later calls are accepted.
            if (cNextMainUI == null)
            {
                Debug.LogError("Failed loading MainUI = " + eUI);
                if (IsFade == true)
                {
                    yield return StartCoroutine(uBlind.Instance.Hide_Coroutine(0f));
                }

                IsMainUILockWithSubUI = false;
                m_IsMainUILock = false;
                yield break;
            }
            #endregion

            #region OPEN
            // The UI is made active before OnOpen so its opening coroutine runs on an active
            // object.
            cNextMainUI.EnableUI();
            yield return StartCoroutine(cNextMainUI.OnOpen(cValue));
            #endregion

            yield return null;

            #region OpenSubUI List
            // Each requested SubUI finishes opening before the next one starts, so each stacks one
            // level above the one before.
            for (int i = 0; i < cOpenSubUI.Length; i++)
            {
                yield return StartCoroutine(OpenSubUI_Coroutine(cOpenSubUI[i].subUI_, cOpenSubUI[i].subUIValue_));
            }
            #endregion

            if (IsFade == true)
            {
                yield return StartCoroutine(uBlind.Instance.Hide_Coroutine(0f));
            }

            IsMainUILockWithSubUI = false;
            m_IsMainUILock = false;
        }

        /// <summary>
        /// 현재 MainUI 정보 반환
        /// </summary>
        /// <returns></returns>
        public MainUIBase GetCurMainUI()
        {
            MainUIBase cMainUI = null;
            // Returns the last element, or null when no main UI is held.
            int iCount = m_MainUIList.Count - 1;
            if (iCount >= 0)
            {
                cMainUI = m_MainUIList[iCount];
            }

            return cMainUI;
        }

        /// <summary>
        /// MainUI Find 함수
        /// </summary>
        /// <param name="eUI"></param>
        /// <returns></returns>
        private MainUIBase FindMainUI(eMainUI eUI)
        {
            // Linear search from the bottom of the stack; returns the first match or null.
            MainUIBase findMainUI = null;
            for (int i = 0; i < m_MainUIList.Count; i++)
            {
                if (m_MainUIList[i].GetUIType().Equals(eUI))
                {
                    findMainUI = m_MainUIList[i];
                    break;
                }
            }

            return findMainUI;
        }

        /// <summary>
        /// 현재 MainUI의 eMainUI 타입 반환
        /// </summary>
        /// <returns></returns>
        public eMainUI GetCurMainUIType()
        {
            // MU_NONE stands for an empty stack.
            var type = eMainUI.MU_NONE;
            MainUIBase cMainUI = GetCurMainUI();
            if (cMainUI != null)
            {
                type = cMainUI.GetUIType();
            }
            return type;
        }

        /// <summary>
        /// MainUI를 Stack구조에 미리 추가하는 함수
        /// </summary>
        /// <param name="eUI"></param>
        public void PreLoadMainUI(eMainUI eUI)
        {
            // The lock is set for this synchronous call and then put back as it was, so a
            // transition already running keeps its lock.
            bool wasMainUILock = m_IsMainUILock;
            m_IsMainUILock = true;

            // A type that is already in the stack is left where it is.
            MainUIBase cMainUI = FindMainUI(eUI);
            if (cMainUI == null)
            {
                cMainUI = ResourceManager.Instance.LoadMainUI(eUI);
                if (cMainUI != null)
                {
                    cMainUI.SetParent(mainUIRoot_);
                    cMainUI.DisableUI();
                    // The new UI goes just below the top so the current main stays current.
                    // Example: [A, B] becomes [A, new, B]; an empty list gets it at index 0, which
                    // makes it the top.
                    var addIndex = m_MainUIList.Count - 1;
                    if (addIndex < 0)
                        addIndex = 0;
                    m_MainUIList.Insert(addIndex, cMainUI);
                }
            }

            m_IsMainUILock = wasMainUILock;
        }

        /// <summary>
        /// MainUI를 제거한다
        /// </summary>
        /// <param name="cMainUI"></param>
        private void DestroyMainUI(MainUIBase cMainUI)
        {
            // Destroys and removes only the first entry equal to cMainUI; if none matches, nothing
            // is removed.
            for (int i = 0; i < m_MainUIList.Count; i++)
            {
                if (m_MainUIList[i].Equals(cMainUI))
                {
                    Destroy(m_MainUIList[i].gameObject);
                    m_MainUIList.RemoveAt(i);
                    break;
                }
            }

            // A full collection runs only when the frame count is a multiple of 30, for example
            // frame 90 but not frame 91.
            if (Time.frameCount % 30 == 0)
            {
                System.GC.Collect();
            }
        }

        /// <summary>
        /// 현재 MainUI 닫기
        /// </summary>
        /// <param name="iCount"></param>
        public void CloseMainUI(int iCount = 1)
        {
            // The call is dropped silently while a main transition runs; iCount is how many main
            // UIs to close from the top.
            if (m_IsMainUILock)
            {
                return;
            }

            StartCoroutine(CloseMainUI_Coroutine(iCount));
        }

        /// <summary>
        /// 현재 MainUI를 닫고 이전 UI를 연다
        /// </summary>
        /// <param name="iCount"></param>
        /// <returns></returns>
        private IEnumerator CloseMainUI_Coroutine(int iCount)
        {
            m_IsMainUILock = true;

            // Unlike OpenMainUI, closing always shows the fade cover.
            yield return StartCoroutine(uBlind.Instance.Show_Coroutine());

            yield return null;

            #region 하위 UI 모두 제거

            // As in the open path, this ends by reopening the current main UI before it is closed
            // below.
            yield return StartCoroutine(CloseSubUI_Coroutine(m_SubUIList.Count, null));

            #endregion

            yield return null;

            #region MainUI Close 반복 처리 (iCount)
            MainUIBase cMainUI;
            // Closes up to iCount mains from the top. Entries that are not destroyed on close go to
            // the bottom of the list, where FindMainUI can still reuse them.
            for (int i = 0; i < iCount; i++)
            {
                // Extra iterations do nothing once the list is empty. Example: with [A] and A
                // kept, A is moved to index 0, is still the top, and is reopened below.
                cMainUI = GetCurMainUI();
                if (cMainUI != null)
                {
                    yield return StartCoroutine(cMainUI.OnClose());
                    cMainUI.DisableUI();

                    if (cMainUI.IsDestroyAtClose())
                    {
                        DestroyMainUI(cMainUI);
                    }
                    else
                    {
                        m_MainUIList.Remove(cMainUI);
                        m_MainUIList.Insert(0, cMainUI);
                    }
                }
            }
            #endregion

            #region ReOpen
            // Whatever is now on top is shown again through OnReopen, not OnOpen.
            cMainUI = GetCurMainUI();
            if (cMainUI != null)
            {
                cMainUI.EnableUI();
                yield return StartCoroutine(cMainUI.OnReopen());
            }
            #endregion

            // Hides the cover at once, without the coroutine used on the open path.
            uBlind.Instance.Hide();

            m_IsMainUILock = false;
        }

        /// <summary>
        /// 현재 MAIN UI 를 숨긴다.
        /// </summary>
        public void HideMainUI()
        {
            // Only toggles the current main UI's visibility: no lock check and no close or reopen
            // calls.
            MainUIBase cMainUI = GetCurMainUI();
            if (cMainUI != null)
            {
                cMainUI.DisableUI();
            }
        }

        /// <summary>
        /// 현재 MAIN UI 를 보인다.
        /// </summary>
        public void ShowMainUI()
        {
            MainUIBase cMainUI = GetCurMainUI();
            if (cMainUI != null)
            {
                cMainUI.EnableUI();
            }
        }
        #endregion

        #region SUB UI 관련 함수


        /// <summary>
        /// SubUI가 LOCK 되어 있는 지 여부 반환 함수
        /// </summary>
        /// <returns></returns>
        public bool IsSubUILock { get { return m_IsSubUILock; } }

        public bool OpenSubUI(eSubUI eUI, UIValueBase cValue = null)
        {
            // Returns false and opens nothing while a SubUI transition runs.
            if (m_IsSubUILock)
            {
                return false;
            }

            StartCoroutine(OpenSubUI_Coroutine(eUI, cValue));
            return true;
        }

        /// <summary>
        /// 현재 SubUI의 eSubUI 타입 반환
        /// </summary>
        /// <returns></returns>
        public eSubUI GetCurSubUIType()
        {
            // SU_NONE stands for an empty SubUI stack.
            var type = eSubUI.SU_NONE;
            SubUIBase cSubUI = GetCurSubUI();
            if (cSubUI != null)
            {
                type = cSubUI.GetUIType();
            }
            return type;
        }

        /// <summary>
        /// SubUI를 미리 로드하여 저장하고 있는다.
        /// </summary>
        /// <param name="eUI"></param>
        public void PreLoadSubUI(eSubUI eUI)
        {
            // A second call for a type that is already cached does nothing. The instance is
            // disabled and is not placed on the stack or parented until it is opened.
            if (!m_PreLoadSubUIDic.ContainsKey(eUI))
            {
                SubUIBase cPreLoadUI = ResourceManager.Instance.LoadSubUI(eUI);
                if (cPreLoadUI != null)
                {
                    cPreLoadUI.DisableUI();
                    m_PreLoadSubUIDic.Add(eUI, cPreLoadUI);
                }
            }
        }

        /// <summary>
        /// PreLoadSubUI Destroy 처리
        /// </summary>
        private void DestroyPreLoadSubUI()
        {
            var preLoaded = m_PreLoadSubUIDic.GetEnumerator();
            while(preLoaded.MoveNext())
            {
                // Every cached instance is destroyed; the dictionary is cleared after the loop
                // because it cannot be changed while it is being enumerated.
                Destroy(preLoaded.Current.Value.gameObject);
            }

            m_PreLoadSubUIDic.Clear();
        }


        /// <summary>
        /// SubUI 를 연다
        /// </summary>
        /// <param name="eUI"></param>
        /// <param name="cValue"></param>
        /// <returns></returns>
        private IEnumerator OpenSubUI_Coroutine(eSubUI eUI, UIValueBase cValue)
        {
            m_IsSubUILock = true;

            // Captured before the new SubUI is added, so this is the parent that may be hidden
            // below.
            var cCurrSubUI = GetCurSubUI();
            var cNextSubUI = default(SubUIBase);

            #region cNextSubUI 생성
            // A preloaded instance is used once and taken out of the cache; otherwise a fresh one
            // is loaded. A failed load lifts the lock and opens nothing.
            if (m_PreLoadSubUIDic.ContainsKey(eUI))
            {
                cNextSubUI = m_PreLoadSubUIDic[eUI];
                m_PreLoadSubUIDic.Remove(eUI);
            }

            if (cNextSubUI == null)
            {
                cNextSubUI = ResourceManager.Instance.LoadSubUI(eUI);
            }

            if (cNextSubUI == null)
            {
                m_IsSubUILock = false;
                yield break;
            }
            #endregion

            // Must be worked out before the new SubUI is added, because it reads the current
            // SubUI's level.
            int cCurrRootIndex = GetCurSubUIRootIndex();

            #region
            // The SubUI stays disabled while it is parented and pushed, then is enabled just
            // before OnOpen.
            cNextSubUI.DisableUI();

            cNextSubUI.SubUIIndex_ = cCurrRootIndex;
            cNextSubUI.SetParent(m_SubUIRootList[cCurrRootIndex]);
            m_SubUIList.Add(cNextSubUI);

            cNextSubUI.EnableUI();
            yield return StartCoroutine(cNextSubUI.OnOpen(cValue));

            // The parent is hidden only after the new SubUI has finished opening, and only if the
            // new one asks for it.
            if (cCurrSubUI != null)
            {
                if (cNextSubUI.IsHideParentUI())
                {
                    cCurrSubUI.DisableUI();
                }
            }
            #endregion

            m_IsSubUILock = false;
        }

        /// <summary>
        /// SubUI Find 함수
        /// </summary>
        /// <param name="eUI"></param>
        /// <returns></returns>
        public SubUIBase FindSubUI(eSubUI eUI)
        {
            // Linear search from the bottom of the stack; returns the first match or null.
            SubUIBase findSubUI = null;
            for (int i = 0; i < m_SubUIList.Count; i++)
            {
                if (m_SubUIList[i].GetUIType().Equals(eUI))
                {
                    findSubUI = m_SubUIList[i];
                    break;
                }
            }

            return findSubUI;
        }

        /// <summary>
        /// 현재 SubUI 정보 반환
        /// </summary>
        /// <returns></returns>
        public SubUIBase GetCurSubUI()
        {
            // Returns the last element, or null when the stack is empty.
            SubUIBase cSubUI = null;
            int iCount = m_SubUIList.Count;
            if (0 < iCount)
            {
                cSubUI = m_SubUIList[iCount - 1];
            }
            return cSubUI;
        }

        private void DestroySubUI(SubUIBase cSubUI)
        {
            for (int i = 0; i < m_SubUIList.Count; i++)
            {
                // Destroys and removes only the first matching entry; the collection rule is the
                // same as in DestroyMainUI.
                if (m_SubUIList[i].Equals(cSubUI))
                {
                    Destroy(m_SubUIList[i].gameObject);
                    m_SubUIList.RemoveAt(i);
                    break;
                }
            }

            if (Time.frameCount % 30 == 0)
            {
                System.GC.Collect();
            }
        }


        /// <summary>
        /// 현재 SubUI 닫기
        /// </summary>
        /// <param name="iCount"></param>
        public bool CloseSubUI(int iCount = 1, OpenSubUIValue cNextSubUI = null)
        {
            // Returns false while locked. A non-null cNextSubUI is opened in place of reopening
            // whatever lies underneath.
            if (m_IsSubUILock)
            {
                return false;
            }

            StartCoroutine(CloseSubUI_Coroutine(iCount, cNextSubUI));
            return true;
        }

        /// <summary>
        /// 현재 SubUI를 닫고 이전 UI를 연다
        /// </summary>
        /// <param name="iCount"></param>
        /// <returns></returns>
        private IEnumerator CloseSubUI_Coroutine(int iCount = 1, OpenSubUIValue cNextSubUI = null)
        {
            m_IsSubUILock = true;

            // Closes up to iCount SubUIs from the top. One that is not destroyed on close leaves
            // the stack all the same.
            for (int i = 0; i < iCount; i++)
            {
                SubUIBase cSubUI = GetCurSubUI();
                if (cSubUI != null)
                {
                    // A hidden parent is enabled first so its OnClose runs on an active object.
                    cSubUI.EnableUI();
                    yield return StartCoroutine(cSubUI.OnClose());
                    cSubUI.DisableUI();

                    if (cSubUI.IsDestroyAtClose())
                    {
                        DestroySubUI(cSubUI);
                    }
                    else
                    {
                        m_SubUIList.Remove(cSubUI);
                    }
                }
            }

            // With no replacement, the newly exposed SubUI is reopened, or the current main UI
            // when no SubUI is left.
            if (cNextSubUI == null)
            {
                var cSubUI = GetCurSubUI();
                if (cSubUI != null)
                {
                    cSubUI.EnableUI();
                    yield return StartCoroutine(cSubUI.OnReopen());
                }
                else
                {
                    var cMainUI = GetCurMainUI();
                    if (cMainUI)
                    {
                        cMainUI.EnableUI();
                        yield return StartCoroutine(cMainUI.OnReopen());
                    }
                }
            }
            else
            {

                // That open clears the lock when it finishes; the line below clears it again.
                yield return StartCoroutine(OpenSubUI_Coroutine(cNextSubUI.subUI_, cNextSubUI.subUIValue_));
            }

            m_IsSubUILock = false;
        }

        public bool CloseSubUI(DelegateDefault dCallBack, int iCount = 1)
        {
            if (m_IsSubUILock)
            {
                return false;
            }

            // The callback runs only after the close and the reopen that follows have both
            // finished.
            StartCoroutine(CloseSubUI_Coroutine(dCallBack, iCount));
            return true;
        }

        private IEnumerator CloseSubUI_Coroutine(DelegateDefault dCallBack, int iCount = 1)
        {
            yield return StartCoroutine(CloseSubUI_Coroutine(iCount, null));

            if (dCallBack != null)
            {
                dCallBack();
            }
        }

        public bool CloseSubUI(DelegateBool dCallBack, bool isValue, int iCount = 1)
        {
            if (m_IsSubUILock)
            {
                return false;
            }

            // As above, but isValue is handed to the callback.
            StartCoroutine(CloseSubUI_Coroutine(dCallBack, isValue, iCount));
            return true;
        }

        private IEnumerator CloseSubUI_Coroutine(DelegateBool dCallBack, bool isValue, int iCount = 1)
        {
            yield return StartCoroutine(CloseSubUI_Coroutine(iCount, null));

            if (dCallBack != null)
            {
                dCallBack(isValue);
            }
        }

        /// <summary>
        /// SubUI 모두 닫기
        /// </summary>
        public void CloseSubUIAll()
        {
            if (m_IsSubUILock)
            {
                return;
            }

            // The count is taken at call time, so every SubUI open at that moment is closed.
            StartCoroutine(CloseSubUI_Coroutine(m_SubUIList.Count, null));
        }

        #endregion

        #region popup
        /// <summary>
        /// Hides the loading indicator, then picks a message box by error code. Not enough BP and a
        /// wrong password get an OK box with fixed text. Not enough gem or gold get a yes/no box
        /// whose confirm action shows the matching shop tab. Any other code gets an OK box whose
        /// text is looked up from the enum name.
        /// </summary>
        public static void OpenErrorPopup(Revolt3.NetworkManager.HttpResult _err, DelegateDefault _CallBack = null)
        {
            if (Instance == null)
                return;

            Revolt3.GameManager.Instance.ShowLoading(false);
            // _CallBack runs when the box is closed; the gem and gold boxes run it on cancel.
            if (_err == Revolt3.NetworkManager.HttpResult.ERR_NOT_ENOUGH_BP)
            {
                uMsgBox_Ok.Value err = new uMsgBox_Ok.Value(Revolt3.Constants.STR.NeedMore_Bp, Revolt3.GameManager.GetEnumString(_err.ToString()), _CallBack);
                // OpenSubUI's result is ignored, so while a SubUI transition holds the lock this
                // box is not shown.
                Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, err);
            }
            else if (_err == Revolt3.NetworkManager.HttpResult.ERR_NOT_ENOUGH_GEM)
            {
                uMsgBox_YesNo.Value err = new uMsgBox_YesNo.Value(Revolt3.Constants.STR.NeedMore_Gem, Revolt3.Constants.STR.NeedMoreMsg_Gem,
                    eCautionButtonType.CONFIRM_CANCLE, () =>
                    {
                        // An already open shop is switched to the gem tab instead of a second shop
                        // being opened.
                        if (uPopupShop_Main.Instance != null)
                        {
                            uPopupShop_Main.Instance.SetButton(MyData.Data.eShopType.GemShop);
                        }
                        else
                        {
                            uPopupShop_Main.Value shopValue = new uPopupShop_Main.Value(MyData.Data.eShopType.GemShop);
                            Instance.OpenSubUI(eSubUI.SU_POPUP_SHOP_MAIN, shopValue);
                        }
                    }
                , _CallBack);
                Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, err);
            }
            else if (_err == Revolt3.NetworkManager.HttpResult.ERR_NOT_ENOUGH_GOLD)
            {
                uMsgBox_YesNo.Value err = new uMsgBox_YesNo.Value(Revolt3.Constants.STR.NeedMore_Coin, Revolt3.Constants.STR.NeedMoreMsg_Coin,
                    eCautionButtonType.CONFIRM_CANCLE, () =>
                        {
                            // Same rule for the coin tab.
                            if (uPopupShop_Main.Instance != null)
                            {
                                uPopupShop_Main.Instance.SetButton(MyData.Data.eShopType.CoinShop);
                            }
                            else
                            {
                                uPopupShop_Main.Value shopValue = new uPopupShop_Main.Value(MyData.Data.eShopType.CoinShop);
                                Instance.OpenSubUI(eSubUI.SU_POPUP_SHOP_MAIN, shopValue);
                            }
                        }
                , _CallBack);
                Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, err);
            }
            else if (_err == Revolt3.NetworkManager.HttpResult.ERR_PASSWORD_FAIL)
            {
                uMsgBox_Ok.Value err = new uMsgBox_Ok.Value(Revolt3.Constants.STR.Error, Revolt3.Constants.STR.Invalid_Password, _CallBack);
                Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, err);
            }
            else
            {
                uMsgBox_Ok.Value err = new uMsgBox_Ok.Value(Revolt3.Constants.STR.Error, Revolt3.GameManager.GetEnumString(_err.ToString()), _CallBack);
                Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, err);
            }
        }

        public static void OpenErrorPopup(string _err, DelegateDefault _CallBack = null)
        {
            // The title is always the fixed error string; only the body comes from the caller.
            uMsgBox_Ok.Value err = new uMsgBox_Ok.Value(Revolt3.Constants.STR.Error, _err, _CallBack);
            Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, err);
        }

        public static void OpenPopup(string _title, string _msg, DelegateDefault _CallBack = null)
        {
            // Caller-supplied title and body in an OK box.
            uMsgBox_Ok.Value err = new uMsgBox_Ok.Value(_title, _msg, _CallBack);
            Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, err);
        }
        #endregion
    }
}
