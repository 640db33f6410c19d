/*
 * Plays one of three inspector-assigned music clips, for the menu, the normal game or the special
 * game, through the shared AudioManager. Each call passes true as the second argument.
 */
using UnityEngine;

public class MusicManager : ELSingleton<MusicManager> {
     public AudioClip musicMenu;
     public AudioClip musicGameNormal;
     public AudioClip musicGameSpecial;
     
     public void PlayMusicMenu() {
          ELSingleton<AudioManager>.Instance.PlayMusic(musicMenu, true);
     }

     public void PlayMusicGameNormal() {
          ELSingleton<AudioManager>.Instance.PlayMusic(musicGameNormal, true);
     }

     public void PlayMusicGameSpecial() {
          ELSingleton<AudioManager>.Instance.PlayMusic(musicGameSpecial, true);
     }
}
