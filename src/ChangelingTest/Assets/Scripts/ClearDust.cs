/*
 * Finishes one cleaning step, at most once per instance, when the base class reports that clearing
 * or filling is complete. Finishing first calls OnShow on the checker's checkClearnDoneNNext. A
 * ClearnDustAddIn on the checker can then refuse completion until enough calls have arrived. Once
 * completion is accepted, the code spawns the win effect and disables the parent's 2D collider. If
 * DelCheckerWhenEnd is set, it also plays the sound and tweens the checker away, and onEnd hides
 * everything when the tween ends.
 */
using UnityEngine;

public class ClearDust : CanEraseable {
    public GameObject checker;
    public GameObject winEffect;

    public AudioClip WinSound;
    public bool DelCheckerWhenEnd = false;

    private bool isDone = false;

    /// <summary>
    /// Returns true only while the checker object itself is active.
    /// </summary>
    public override bool Check_bool() {
        if (checker.activeSelf) {
            return true;
        }
        return false;
    }

    public bool checkDone() {
        return isDone;
    }

    public override void Before_Drawn() {
        if (this.canClear) {
            this.setCanClear(true);
        }

        if (this.canFill) {
            this.setCanFill(true);
        }
    }

    public override void Finish_Fill() {
        Debug.Log("Finish Fill");
        if (this.canFill) {
            this.EndStep();
        }
    }

    public override void Finish_Clear() {
        Debug.Log("Finish Clear"+this.gameObject.name);
        if (this.canClear) {
            this.EndStep();
        }
    }

    /// <summary>
    /// isDone blocks repeat runs only after a step is accepted. Until then, OnShow and canDel run
    /// on every finish callback, so each callback counts toward ClearnDustAddIn's threshold.
    /// </summary>
    void EndStep() {
        if (isDone) {
            return;
        }

        checkClearnDoneNNext Check = checker.GetComponent<checkClearnDoneNNext>();
        if (Check != null) {
            Check.OnShow();
        }

        ClearnDustAddIn cd = checker.GetComponent<ClearnDustAddIn>();
        if (cd != null) {
            if (!cd.canDel()) {
                return;
            }
        }

        isDone = true;
        if (winEffect != null) {
            Instantiate(winEffect, transform.position, Quaternion.identity);
        }

        if (transform.parent != null && transform.parent.collider2D != null) {
            transform.parent.collider2D.enabled = false;
        }

        if (DelCheckerWhenEnd) {
            if (WinSound != null) {
                AudioSource.PlayClipAtPoint(WinSound, transform.position);
            }
            // After a one-second delay, the checker moves to world point (-5,0,0) over one second.
            // oncompletetarget sends the onEnd message to this object instead of to the checker.
            iTween.MoveTo(checker, iTween.Hash("position", Vector3.left * 5, "time", 1, "oncomplete", "onEnd", "oncompletetarget", this.gameObject,"delay",1));
        }
    }

    /// <summary>
    /// Reached from the tween callback. The dust object is hidden and this component removed only
    /// in clear mode.
    /// </summary>
    void onEnd() {
        checker.SetActive(false);
        if (this.canClear) {
            this.gameObject.SetActive(false);
            Destroy(this);
        }
    }

    void OnDestroy() {
        Debug.Log("Im DIE");
    }
}
