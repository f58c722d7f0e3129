/*
 * Shows one achievement row and handles its claim button. SetData stores the row's index, then
 * UpdateData fills the description and the button from the progress and status at that index. A
 * claim click rejects entries already claimed and starts a login when needed. Only when progress
 * reaches the target does it ask the game manager to claim, and it shows the returned string in a
 * dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CT_UIM_Child_List : MonoBehaviour
{
    /// <summary>
    /// The same position is used in AchievementList, Achievement_Progress and Achievement_Status.
    /// </summary>
    public int Index;
    public Image imgIcon;
    public Text txtTitle;
    public Text txtDescription;
    public Button btnClaim;
    public Text txtClaim;

    int currentPoint;

    DH_Achievement m_data;
    List<DH_Achievement> AchievementList;
    public void SetData(int index)
    {
        Index = index;
        AchievementList = CT_GameManager.Instance.Achievement_Data.AchievementList;
        m_data = AchievementList[Index];

        txtTitle.text = m_data.Title;
        btnClaim.onClick.AddListener(OnClaimAchievement);

        UpdateData();
    }

    public void UpdateData()
    {

        // With Unlock_Target 10, a description "Reach #some# stops" becomes "Reach 10 stops".
        txtDescription.text = m_data.Description.Replace("#some#", m_data.Unlock_Target.ToString());
        currentPoint = CT_GameManager.Instance.PlayerProgress.Achievement_Progress[Index];

        // LOCKED and AVAILABLE show progress such as "4/10" in gray, UNLOCKED shows orange "Claim",
        // CLAIMED shows gray "Claimed".
        switch (CT_GameManager.Instance.PlayerProgress.Achievement_Status[Index])
        {
            case UNLOCK_STATUS.LOCKED:
            case UNLOCK_STATUS.AVAILABLE:
                txtClaim.text = currentPoint + "/" + m_data.Unlock_Target;
                btnClaim.image.color = Color.gray;
                break;
            case UNLOCK_STATUS.UNLOCKED:
                txtClaim.text = "Claim";
                btnClaim.image.color = GameParam.COLOR_ORANGE;
                break;
            case UNLOCK_STATUS.CLAIMED:
                txtClaim.text = "Claimed";
                btnClaim.image.color = Color.gray;
                break;
        }
    }

    void OnClaimAchievement()
    {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
        if(CT_GameManager.Instance.PlayerProgress.Achievement_Status[Index] == UNLOCK_STATUS.CLAIMED)
        {
            CT_UIM_PopWindow.Instance.Show_Ok_Dialog("This Achievement Is Already Claimed");
            return;
        }

        // When not logged in, this starts a login and pushes an analytics event naming this button
        // as the source. The claim is not retried afterwards, so the player has to press again.
        if (!FentazaPlatformManager.Instance.IsLoginPlatform)
        {
            FentazaPlatformManager.Instance.KSLogin();
            GAME_ANALYTIC evt = GAME_ANALYTIC.KADO_LOGIN_REQUESTED;
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("source", KADOSAKU_BUTTONS.Achievement_Claim.ToString());
            CT_Event.PushAnalytic(evt, args);
            return;
        }        

        currentPoint = CT_GameManager.Instance.PlayerProgress.Achievement_Progress[Index];
        // Progress 10 with target 10 sends the claim; progress 9 returns without any message.
        if (currentPoint >= m_data.Unlock_Target)
        {
            CT_GameManager.Instance.ClaimAchievement(Index, OnClaimComplete);
            // The row refreshes right away, before OnClaimComplete runs; the result dialog arrives
            // only through that callback.
            UpdateData();
        }
    }

    void OnClaimComplete(string result)
    {
        CT_UIM_PopWindow.Instance.Show_Ok_Dialog(result);
    }
}
