/*
 * Plays the game's audio through one SoundManager object that Instance loads from a prefab on
 * first use. Every static method goes through that property, so the first call to any of them
 * creates the object. Each effect method reads the same PlayerPrefs integer and plays its
 * AudioSource unless that value is 1, in which case it stops the source. The background track is
 * gated by that value and a second one, and isSoundHomeBG records whether it was started so
 * repeated calls do not restart it.
 */
using UnityEngine;

namespace PriraDor
{
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Background track, started and stopped only by PlayHomeBG and StopHomeBG.
        /// </summary>
        public AudioSource soundBG;
        /// <summary>
        /// True between a Play issued by PlayHomeBG and the next stop. It is a public serialized
        /// field, so the first PlayHomeBG call sees the value set on the prefab.
        /// </summary>
        public bool isSoundHomeBG;

        public AudioSource soundClickButton;

        public AudioSource sound1Up;

        public AudioSource soundPlayerShoot;
        public AudioSource soundEnemyShoot;

        public AudioSource soundToSupper;

        public AudioSource soundJump;
        public AudioSource soundBigJump;

        public AudioSource enemyDie;
        public AudioSource enemyFly_Die;

        public AudioSource brickBreak;

        public AudioSource coin;

        public AudioSource bullet_Trigger_Brick;
        public AudioSource not_Trigger_Brick;

        public AudioSource player_Die;

        public AudioSource gameOver;

        public AudioSource itemShow;

        public AudioSource keoCo;

        public AudioSource pause;

        public AudioSource toSmall;

        public AudioSource trigger_item;


        /// <summary>
        /// Backing field for Instance; it stays null until the first access.
        /// </summary>
        private static SoundManager mInstance;
        public static SoundManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    // The field is passed by ref so the call can fill it. If it is still null
                    // afterwards, the next access calls LoadPrefab again.
                    UIUtils.LoadPrefab<SoundManager>(ref mInstance, EncryptManager.getInstance().decode("CwlGGwcZOVc5AVYH"), true, true);
                }
                return mInstance;
            }
        }

        public static void PlayHomeBG()
        {
            // Both keys must differ from 1 for the track to play, and a 1 in either one stops it.
            // For example, values 0 and 2 play, while 2 and 1 stop.
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1 && PlayerPrefs.GetInt(EncryptManager.getInstance().decode("FRNAHAACOVUtAw==")) != 1)
            {
                // AudioSource.Play restarts a source that is already playing, so skipping Play
                // while the flag is set keeps the track from jumping back to its start.
                if (!Instance.isSoundHomeBG)
                {
                    Instance.soundBG.Play();
                    Instance.isSoundHomeBG = true;
                }
            }
            else
            {
                // Stop is issued even when nothing is playing, which keeps the flag and the source
                // in step.
                Instance.soundBG.Stop();
                Instance.isSoundHomeBG = false;
            }
        }

        public static void StopHomeBG()
        {
            // Stops the track regardless of either preference and clears the flag, so a later
            // PlayHomeBG can start it again.
            Instance.soundBG.Stop();
            Instance.isSoundHomeBG = false;
        }

        public static void PlayClickButton()
        {
            // Every effect below uses this same gate. The preference is re-read from PlayerPrefs
            // on each call, so a change made in the settings popup applies to the very next sound
            // without any cached state.
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.soundClickButton.Play();
            }
            else
            {
                // Stopping, rather than doing nothing, also cuts off a click that is still playing
                // when sound is switched off.
                Instance.soundClickButton.Stop();
            }
        }

        public static void Sound1Up()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                // Play restarts the clip if it is still playing, so rapid repeats restart one
                // source instead of layering copies.
                Instance.sound1Up.Play();
            }
            else
            {
                Instance.sound1Up.Stop();
            }
        }

        public static void PlayerShoot()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.soundPlayerShoot.Play();
            }
            else
            {
                Instance.soundPlayerShoot.Stop();
            }
        }

        public static void EnemyShoot()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.soundEnemyShoot.Play();
            }
            else
            {
                Instance.soundEnemyShoot.Stop();
            }
        }

        public static void ToSupper()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.soundToSupper.Play();
            }
            else
            {
                Instance.soundToSupper.Stop();
            }
        }

        public static void Jump()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                // Jump and BigJump use separate sources, so one can start while the other is still
                // sounding.
                Instance.soundJump.Play();
            }
            else
            {
                Instance.soundJump.Stop();
            }
        }

        public static void BigJump()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.soundBigJump.Play();
            }
            else
            {
                Instance.soundBigJump.Stop();
            }
        }

        public static void EnemyDie()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.enemyDie.Play();
            }
            else
            {
                Instance.enemyDie.Stop();
            }
        }
        public static void EnemyFly_Die()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.enemyFly_Die.Play();
            }
            else
            {
                Instance.enemyFly_Die.Stop();
            }
        }

        public static void Brick_Break()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.brickBreak.Play();
            }
            else
            {
                Instance.brickBreak.Stop();
            }
        }

        public static void Coin()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                // Coins collected in quick succession restart this single source rather than
                // overlapping.
                Instance.coin.Play();
            }
            else
            {
                Instance.coin.Stop();
            }
        }

        public static void Bullet_Trigger_Brick()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.bullet_Trigger_Brick.Play();
            }
            else
            {
                Instance.bullet_Trigger_Brick.Stop();
            }
        }

        public static void Not_Trigger_Brick()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.not_Trigger_Brick.Play();
            }
            else
            {
                Instance.not_Trigger_Brick.Stop();
            }
        }

        public static void PlayerDie()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.player_Die.Play();
            }
            else
            {
                Instance.player_Die.Stop();
            }
        }

        public static void GameOver()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.gameOver.Play();
            }
            else
            {
                Instance.gameOver.Stop();
            }
        }

        public static void ItemShow()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.itemShow.Play();
            }
            else
            {
                Instance.itemShow.Stop();
            }
        }

        public static void KeoCo()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                // Called from PopupWin.Start when the win popup opens.
                Instance.keoCo.Play();
            }
            else
            {
                Instance.keoCo.Stop();
            }
        }

        public static void Pause()
        {

            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.pause.Play();
            }
            else
            {
                Instance.pause.Stop();
            }
        }

        public static void ToSmall()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                Instance.toSmall.Play();
            }
            else
            {
                Instance.toSmall.Stop();
            }
        }

        public static void Trigger_Item()
        {
            if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("CwlGGwcCOVUtAw==")) != 1)
            {
                // Like every effect here, a preference value of 1 turns this call into a Stop.
                Instance.trigger_item.Play();
            }
            else
            {
                Instance.trigger_item.Stop();
            }
        }
    }
}
