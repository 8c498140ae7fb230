/*
 * Stand-in for an RTL-SDR receiver and librtlsdr together, for machines with no receiver.
 * It is not the real library: built as librtlsdr.so and found first on LD_LIBRARY_PATH, it
 * answers the calls TransponderReport makes with one receiver whose "air" is a file. Its
 * rtlsdr_read_async reads the file named by RTLSDR_STANDIN_FRAMES, one Mode S frame in hex a
 * line, modulates each frame as 1090 MHz pulse-position modulation into 8-bit I/Q at the
 * sample rate, and hands it on in buffers, paced in real time, then silence until cancelled.
 *
 * Build: gcc -shared -fPIC -o stubs/rtlsdr/librtlsdr.so stubs/rtlsdr/rtlsdr.c
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define DEVICE_NAME "Stand-in receiver (stubs/rtlsdr, no hardware)"
#define DEFAULT_BUF_LEN (16 * 32 * 512)
#define MAX_FRAME_BYTES 14
/* Two samples a microsecond at 2 Msps: preamble of 16 samples, then two samples a bit. */
#define PREAMBLE_SAMPLES 16
#define SILENCE_SAMPLES 2000
#define SILENCE_I 128
#define SILENCE_Q 127
#define PULSE_LEVEL 90

typedef struct rtlsdr_dev {
	uint32_t center_freq;
	uint32_t sample_rate;
	int manual_gain;
	volatile int cancel;
} rtlsdr_dev_t;

typedef void (*rtlsdr_read_async_cb_t)(unsigned char *buf, uint32_t len, void *ctx);

/* The modulated air: I/Q bytes of every frame in the file, with silence between them. */
typedef struct {
	unsigned char *iq;
	size_t len;
	size_t cap;
} air_t;

uint32_t rtlsdr_get_device_count(void)
{
	return 1;
}

const char *rtlsdr_get_device_name(uint32_t index)
{
	return index == 0 ? DEVICE_NAME : "";
}

int rtlsdr_open(rtlsdr_dev_t **dev, uint32_t index)
{
	if (index != 0)
		return -1;
	*dev = calloc(1, sizeof(rtlsdr_dev_t));
	return *dev ? 0 : -1;
}

int rtlsdr_close(rtlsdr_dev_t *dev)
{
	free(dev);
	return 0;
}

int rtlsdr_set_center_freq(rtlsdr_dev_t *dev, uint32_t freq)
{
	dev->center_freq = freq;
	return 0;
}

int rtlsdr_set_sample_rate(rtlsdr_dev_t *dev, uint32_t rate)
{
	dev->sample_rate = rate;
	return 0;
}

int rtlsdr_set_tuner_gain_mode(rtlsdr_dev_t *dev, int manual)
{
	dev->manual_gain = manual;
	return 0;
}

int rtlsdr_reset_buffer(rtlsdr_dev_t *dev)
{
	(void)dev;
	return 0;
}

int rtlsdr_cancel_async(rtlsdr_dev_t *dev)
{
	dev->cancel = 1;
	return 0;
}

static void air_sample(air_t *air, int pulse)
{
	if (air->len + 2 > air->cap) {
		air->cap = air->cap ? air->cap * 2 : 65536;
		air->iq = realloc(air->iq, air->cap);
	}
	air->iq[air->len++] = pulse ? SILENCE_I + PULSE_LEVEL : SILENCE_I;
	air->iq[air->len++] = pulse ? SILENCE_Q + PULSE_LEVEL : SILENCE_Q;
}

/* Preamble pulses at 0, 1.0, 3.5 and 4.5 us; each bit a pulse in its first half for 1, in its second for 0. */
static void air_frame(air_t *air, const unsigned char *frame, int bytes)
{
	int i;
	for (i = 0; i < PREAMBLE_SAMPLES; i++)
		air_sample(air, i == 0 || i == 2 || i == 7 || i == 9);
	for (i = 0; i < bytes * 8; i++) {
		int bit = (frame[i / 8] >> (7 - i % 8)) & 1;
		air_sample(air, bit);
		air_sample(air, !bit);
	}
	for (i = 0; i < SILENCE_SAMPLES; i++)
		air_sample(air, 0);
}

static void air_load(air_t *air, const char *path)
{
	char line[256];
	FILE *f = fopen(path, "r");
	int i;
	for (i = 0; i < SILENCE_SAMPLES; i++)
		air_sample(air, 0);
	if (!f) {
		fprintf(stderr, "rtlsdr stand-in: cannot read frames file '%s'\n", path);
		return;
	}
	while (fgets(line, sizeof line, f)) {
		unsigned char frame[MAX_FRAME_BYTES];
		int digits = 0;
		char *p;
		for (p = line; *p && digits < MAX_FRAME_BYTES * 2; p++) {
			if (!isxdigit((unsigned char)*p))
				continue;
			int v = isdigit((unsigned char)*p) ? *p - '0' : toupper((unsigned char)*p) - 'A' + 10;
			if (digits % 2 == 0)
				frame[digits / 2] = (unsigned char)(v << 4);
			else
				frame[digits / 2] |= (unsigned char)v;
			digits++;
		}
		if (digits >= 2)
			air_frame(air, frame, digits / 2);
	}
	fclose(f);
}

static void sleep_until(const struct timespec *start, double seconds)
{
	struct timespec now, wait;
	double elapsed;
	clock_gettime(CLOCK_MONOTONIC, &now);
	elapsed = (now.tv_sec - start->tv_sec) + (now.tv_nsec - start->tv_nsec) / 1e9;
	if (seconds <= elapsed)
		return;
	wait.tv_sec = (time_t)(seconds - elapsed);
	wait.tv_nsec = (long)((seconds - elapsed - wait.tv_sec) * 1e9);
	nanosleep(&wait, NULL);
}

int rtlsdr_read_async(rtlsdr_dev_t *dev, rtlsdr_read_async_cb_t cb, void *ctx,
		      uint32_t buf_num, uint32_t buf_len)
{
	air_t air = { 0 };
	const char *path = getenv("RTLSDR_STANDIN_FRAMES");
	unsigned char *buf;
	size_t played = 0, sent = 0;
	struct timespec start;
	uint32_t rate = dev->sample_rate ? dev->sample_rate : 2048000;
	(void)buf_num;

	if (buf_len == 0)
		buf_len = DEFAULT_BUF_LEN;
	buf = malloc(buf_len);
	if (path)
		air_load(&air, path);
	clock_gettime(CLOCK_MONOTONIC, &start);
	dev->cancel = 0;

	while (!dev->cancel) {
		uint32_t i;
		for (i = 0; i < buf_len; i += 2) {
			if (played < air.len) {
				buf[i] = air.iq[played++];
				buf[i + 1] = air.iq[played++];
			} else {
				buf[i] = SILENCE_I;
				buf[i + 1] = SILENCE_Q;
			}
		}
		cb(buf, buf_len, ctx);
		sent += buf_len / 2;
		sleep_until(&start, (double)sent / rate);
	}

	free(buf);
	free(air.iq);
	return 0;
}
