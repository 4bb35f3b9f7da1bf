/*
 * Estimates an effect's play time from the particle systems under the object, skipping those with
 * emission disabled: it returns -1 as soon as an enabled system loops, 0 when none count, and
 * otherwise the longest time found.
 */
using UnityEngine;

namespace SOLMEREN.Lib {
    public class FxUtil {

        //得到特效的展示时间,展示为循环式则返回-1
        public static float ParticleSystemLength(GameObject go) {
            var particles = go.transform.GetComponentsInChildren<UnityEngine.ParticleSystem>();
            float maxTime = 0;

            foreach (var particle in particles) {
                if (particle.emission.enabled) {
                    if (particle.loop) {

                        return -1;
                    }
                    float fTime = 0f;
                    if (particle.emissionRate <= 0f) {
                        //瞬时粒子系统以延时加存活时间计算总时长
                        fTime = particle.startDelay + particle.startLifetime;
                    } else {
                        // Example: delay 0.5, duration 2 and lifetime 1 give 0.5 + 2 = 2.5
                        // seconds.
                        fTime = particle.startDelay + Mathf.Max(particle.duration, particle.startLifetime);

                    }


                    if (fTime > maxTime) {
                        maxTime = fTime;
                    }


                }
            }



            return maxTime;

        }
    }
}
