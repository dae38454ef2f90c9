using UnityEngine;

// choose the device to repair; the tablet opens once the laptop is done

public class s6_Selection : MonoBehaviour
{
    void laptop()
    {
        GameManager.Instance.selectionCheck = 1;
        Application.LoadLevel(2);
    }

    void tablet()
    {
        // LEVEL_1_LOCKED is set on s5 when the laptop is repaired
        if (PlayerPrefs.GetInt("LEVEL_1_LOCKED") == 1)
        {
            GameManager.Instance.selectionCheck = 2;
            Application.LoadLevel(2);
        }
    }
}
