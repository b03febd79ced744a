/*
 * Reveals the end-of-round report one row at a time. Start hides every label, number, grade image
 * and menu button. The coroutine then shows each row after appearTime seconds, starts its count in
 * NumberAnimator and plays a stamp sound. It ends with the grade image and the main-menu button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReportAnimSeqManager : MonoBehaviour
{
    [Header("How Fast Everything Animates In")]
    public float appearTime = 1f;
    [Header("All The Text References")]
    public GameObject possEarningsText, missedKidsText, gradeBonusText, netProfitText, finesText;
    [Header("All The Number References")]
    public GameObject possEarningsNumber, missedKidsNumber, gradeBonusNumber, netProfitNumber, finesNumber;
    [Header("OtherStuff")]
    public GameObject GradeImage, MMButton;
    [Header("Number Animator Reference")]
    public NumberAnimator numAnim;

    // Start is called before the first frame update
    void Start()
    {
        possEarningsText.SetActive(false);
        missedKidsText.SetActive(false);
        gradeBonusText.SetActive(false);
        netProfitText.SetActive(false);
        finesText.SetActive(false);

        possEarningsNumber.SetActive(false);
        missedKidsNumber.SetActive(false);
        gradeBonusNumber.SetActive(false);
        netProfitNumber.SetActive(false);
        finesNumber.SetActive(false);
        GradeImage.SetActive(false);
        MMButton.SetActive(false);

        // The coroutine is started by name, so renaming PlayReportSequence breaks it without a
        // compile error.
        StartCoroutine("PlayReportSequence");
    }

    IEnumerator PlayReportSequence()
    {

        // WaitForSeconds uses scaled time, so the sequence stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(appearTime);
        possEarningsText.SetActive(true);
        possEarningsNumber.SetActive(true);

        // Row codes follow NumberAnimator.animateNumber: 4 is maximum cash, then 1 missed kids, 2
        // fines, 3 grade bonus and 0 net. Each count must finish within appearTime, because
        // starting the next row stops updating the previous one.
        numAnim.animateNumber(4);
        AudioManager.instance.PlaySound2D("Stamping");
        yield return new WaitForSeconds(appearTime);
        missedKidsText.SetActive(true);
        missedKidsNumber.SetActive(true);

        numAnim.animateNumber(1);
        AudioManager.instance.PlaySound2D("Stamping");
        yield return new WaitForSeconds(appearTime);
        finesText.SetActive(true);
        finesNumber.SetActive(true);

        numAnim.animateNumber(2);
        AudioManager.instance.PlaySound2D("Stamping");
        yield return new WaitForSeconds(appearTime);
        gradeBonusText.SetActive(true);
        gradeBonusNumber.SetActive(true);

        numAnim.animateNumber(3);
        AudioManager.instance.PlaySound2D("Stamping");
        yield return new WaitForSeconds(appearTime);
        netProfitText.SetActive(true);
        netProfitNumber.SetActive(true);

        numAnim.animateNumber(0);
        AudioManager.instance.PlaySound2D("Stamping");
        yield return new WaitForSeconds(appearTime);
        // The grade image and button are only revealed, with no count and no number row.
        GradeImage.SetActive(true);
        AudioManager.instance.PlaySound2D("Stamping");
        yield return new WaitForSeconds(appearTime);
        MMButton.SetActive(true);
        AudioManager.instance.PlaySound2D("Stamping");
        yield return null;
    }
}
