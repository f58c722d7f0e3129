/*
 * Builds a scroll list with one row per achievement in the game manager's achievement data on
 * first show, then only refreshes those rows on later shows. SetActive(true) runs InitList before
 * revealing the scroll view, and every created row is kept in ChildList for refreshing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CT_UIM_Achievement_List : MonoBehaviour
{
    public bool isInitialized;

    public GameObject ChildPrefab;
    public ScrollRect mScroll;
    public Transform ListParent;

    /// <summary>
    /// Rows in creation order, so entry a shows achievement a.
    /// </summary>
    public List<CT_UIM_Child_List> ChildList;


    public void SetActive(bool val)
    {
        if (val)
        {
            InitList();
        }
        // The list is built or refreshed before the scroll view becomes visible.
        mScroll.gameObject.SetActive(val);
    }

    void Start()
    {
        isInitialized = false;
    }

    public void InitList()
    {
        // After the first build, later opens only refresh the existing rows. Rows are created once
        // per achievement.
        if (isInitialized)
        {
            UpdateData();
            return;
        }

        for (int a = 0; a < CT_GameManager.Instance.Achievement_Data.AchievementList.Count; a++)
        {
            CreateAchivementItem(a);
        }

        // For a vertical ScrollRect, 0 is the bottom position.
        mScroll.verticalNormalizedPosition = 0.0f;
        isInitialized = true;
    }

    void CreateAchivementItem(int index)
    {
        GameObject ach = Instantiate(ChildPrefab, transform.position, Quaternion.identity);
        // SetParent keeps the world transform by default, so the next three lines reset the local
        // transform under ListParent.
        ach.transform.SetParent(ListParent);
        ach.transform.localPosition = Vector3.zero;
        ach.transform.localScale = Vector3.one;
        ach.transform.localRotation = Quaternion.identity;
        // "F1" adds one decimal, so index 3 gives "Achievement_3.0".
        ach.name = "Achievement_" + index.ToString("F1");

        CT_UIM_Child_List child = ach.GetComponent<CT_UIM_Child_List>();
        ChildList.Add(child);
        child.SetData(index);
    }

    void UpdateData()
    {
        for(int a =0; a < ChildList.Count; a++)
        {
            ChildList[a].UpdateData();
        }
    }
}
