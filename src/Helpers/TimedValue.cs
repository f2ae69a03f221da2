/*
 * Holds a value that reverts to default after a countdown. Each Update subtracts Time.deltaTime,
 * and the value clears on the first Update after timeLeft reaches zero.
 */
using UnityEngine;

namespace Helpers
{
    public struct TimedValue<T>
    {
        public T value;
        public float timeLeft;

        public void Update()
        {
            if (timeLeft > 0)
            {
                timeLeft -= Time.deltaTime;
            }
            else
            {
                value = default(T);
            }
        }

        public void Clear()
        {
            timeLeft = 0;
            value = default(T);
        }
    }
}
