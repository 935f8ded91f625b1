/*
 * Keeps the cursor locked and hidden and lets G toggle the stored "Pixelate" setting. The setting
 * is applied every frame: 1 sends the camera into pixelatedRenderTexture and shows the image
 * object, and any other value renders straight to the screen.
 */
using UnityEngine;

public class LockMouse : MonoBehaviour
{
    public Camera playCam;
    public RenderTexture pixelatedRenderTexture;
    public GameObject renderTextureImageObject;

    void Start()
    {
        // A missing key defaults to normal mode.
        if (!PlayerPrefs.HasKey("Pixelate"))
        {
            PlayerPrefs.SetInt("Pixelate", 0);
        }

        ApplyCameraMode();
    }

    void Update()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        if (Input.GetKeyDown(KeyCode.G))
        {
            TogglePixelate();
        }

        // Reapplied every frame, so a change to the key made anywhere shows up on the next frame.
        ApplyCameraMode();
    }

    void TogglePixelate()
    {
        int currentMode = PlayerPrefs.GetInt("Pixelate");
        int newMode = currentMode == 0 ? 1 : 0;
        PlayerPrefs.SetInt("Pixelate", newMode);
        // Saving here keeps the toggle even if the game exits without saving.
        PlayerPrefs.Save();
    }

    void ApplyCameraMode()
    {
        if (PlayerPrefs.GetInt("Pixelate") == 1)
        {
            EnablePixelatedMode();
        }
        else
        {
            EnableNormalMode();
        }
    }

    void EnablePixelatedMode()
    {
        playCam.targetTexture = pixelatedRenderTexture;
        renderTextureImageObject.SetActive(true);
    }

    void EnableNormalMode()
    {
        playCam.targetTexture = null;
        renderTextureImageObject.SetActive(false);
    }
}
