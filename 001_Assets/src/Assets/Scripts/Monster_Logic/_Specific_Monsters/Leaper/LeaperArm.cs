/*
 * Swings an arm between two local Z rotations. Update eases from qA to qB with SmoothStep over the
 * ssh timer, and each time the timer finishes, SwitchQuaternions swaps the two ends and starts a
 * new timer. Start bakes idle (35/-35) and angry (145/60) poses into quaternions. BecomeAngry and
 * InitIdle pick which pose pair is used, and angry swings last fastDuration scaled by the Leaper's
 * attackSpeed.
 */
using System;
using UnityEngine;
 
[System.Serializable]
public class LeaperArm : MonoBehaviour
{
    public SmoothStepHelper ssh;
    public float duration;
    public float fastDuration;
    public Quaternion qA;
    public Quaternion qB;
    public Leaper leaper;
    public Quaternion qAIdle;
    public Quaternion qBIdle;
    public Quaternion qAAngry;
    public Quaternion qBAngry;
    public bool isAngry;

    public virtual void Start()
    {
        Quaternion temp;
        Vector3 angles;
        int qAAngleZ = 145;
        // Each pose is captured by writing the Z Euler angle into the transform and reading
        // localRotation back; Update's first Lerp overwrites the last value written.
        angles = this.transform.localEulerAngles;
        angles.z = qAAngleZ;
        this.transform.localEulerAngles = angles;
        qAAngry = this.transform.localRotation;
        int qBAngleZ = 60;
        angles = this.transform.localEulerAngles;
        angles.z = qBAngleZ;
        this.transform.localEulerAngles = angles;
        qBAngry = this.transform.localRotation;
        int qAIdleAngleZ = 35;
        angles = this.transform.localEulerAngles;
        angles.z = qAIdleAngleZ;
        this.transform.localEulerAngles = angles;
        qAIdle = this.transform.localRotation;
        int qBIdleAngleZ = -35;
        angles = this.transform.localEulerAngles;
        angles.z = qBIdleAngleZ;
        this.transform.localEulerAngles = angles;
        qBIdle = this.transform.localRotation;
        qA = qAIdle;
        qB = qBIdle;
        // For the object named LeftArm, the ends of both pose pairs are swapped, then
        // SwitchQuaternions swaps qA and qB again and creates ssh, while the other arm creates ssh
        // directly.
        if (this.gameObject.name == "LeftArm")
        {
            temp = qAAngry;
            qAAngry = qBAngry;
            qBAngry = temp;
            temp = qAIdle;
            qAIdle = qBIdle;
            qBIdle = temp;
            SwitchQuaternions();
        }
        else
        {
            ssh = SmoothStepHelper.CreateWithDuration(duration);
        }
    }

    public virtual void InitIdle()
    {
        isAngry = false;
        qA = qAIdle;
        qB = qBIdle;
    }

    public virtual void SwitchQuaternions()
    {
        // At attackSpeed 0.5, an angry swing takes half of fastDuration.
        ssh = SmoothStepHelper.CreateWithDuration(!isAngry ? duration : fastDuration * leaper.attackSpeed);
        Quaternion temp=default(Quaternion);
        Quaternion leftSide=default(Quaternion);
        temp = qB;
        leftSide = qA;
        qA = temp;
        qB = leftSide;
    }

    public virtual void BecomeAngry()
    {
        isAngry = true;
        qA = qAAngry;
        qB = qBAngry;
    }

    public virtual void Update()
    {
        // Any damage angers the arm even before Leaper.BecomeAngry runs, and the new pose pair
        // shows at once because Lerp reads qA and qB every frame.
        if (!(bool) isAngry && leaper.monster.health < leaper.monster.maxHealth)
        {
            BecomeAngry();
        }
        float t = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
        transform.localRotation = Quaternion.Lerp(qA, qB, t);
        if (ssh.IsDone())
        {
            SwitchQuaternions();
        }
    }

    public virtual void Main()
    {
    }
    public LeaperArm() {
    }
}
