/* Stand-in for winmm.dll's PlaySound, for machines without Windows or a sound device (built as
 * libwinmm.so, which Mono loads for "winmm.dll"). It plays nothing: it reads the wave image it is
 * handed and prints one line to standard error naming what would play. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define SND_MEMORY 0x4

static uint32_t le16(const unsigned char *p) { return p[0] | p[1] << 8; }
static uint32_t le32(const unsigned char *p) { return le16(p) | (uint32_t)le16(p + 2) << 16; }

int PlaySound(const void *sound, void *hmod, unsigned int flags) {
    const unsigned char *wave = sound, *fmt = NULL, *data = NULL;
    uint64_t end, pos, size, dataSize = 0;
    (void)hmod;
    if (wave == NULL)
        return 1; /* stop: nothing is left playing */
    if (!(flags & SND_MEMORY) || memcmp(wave, "RIFF", 4) != 0 || memcmp(wave + 8, "WAVE", 4) != 0)
        return 0;
    end = (uint64_t)le32(wave + 4) + 8;
    for (pos = 12; pos + 8 <= end; pos += 8 + size + (size & 1)) {
        size = le32(wave + pos + 4);
        if (memcmp(wave + pos, "fmt ", 4) == 0 && size >= 16)
            fmt = wave + pos + 8;
        else if (memcmp(wave + pos, "data", 4) == 0) {
            data = wave + pos + 8;
            dataSize = size;
        }
    }
    if (fmt == NULL || data == NULL || le32(fmt + 8) == 0)
        return 0;
    /* SND_ASYNC or not, there is no device to wait for, so it returns at once. */
    fprintf(stderr, "winmm stand-in: plays %llu bytes, %u Hz, %u channels, %u bits, %.3f s\n",
            (unsigned long long)dataSize, le32(fmt + 4), le16(fmt + 2), le16(fmt + 14),
            (double)dataSize / le32(fmt + 8));
    return 1;
}
