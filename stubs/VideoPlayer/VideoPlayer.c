/*
 * Stand-in for VideoPlayer.dll, the local media decoder and renderer used by the Player
 * (003 SmartMediaPlayer/VideoPlayerManagedLayer.cs) and the Monitor (002 APIPlayer.cs, RecordManage.cs).
 * Plain: it opens the file with libavformat (real duration, streams and picture size), runs a play clock
 * with pause, seek, step and speed, and raises the events the callers expect (open, play position, end,
 * snapshot, picture size) from its own thread after the call returns. It renders and sounds nothing.
 * Snapshots decode the frame at the clock's position and write it as JPEG; format conversion remuxes or
 * extracts the sound as wav; the sound recorder has no microphone and records silence of the recorded
 * length. Paths are UTF-8 and, as on Windows, '\' separates folders.
 */
#include <libavformat/avformat.h>
#include <libavcodec/avcodec.h>
#include <libavutil/channel_layout.h>
#include <libswscale/swscale.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

/* Event numbers: SmartMediaPlayer.PlayEvent and EvneTra.APIPlayer.AACEvent. */
enum { PLAY_EVENT_PLAY = 1, PLAY_EVENT_CLOSE = 2, PLAY_EVENT_EOF = 3, PLAY_EVENT_OPEN = 4, PLAY_EVENT_Snapshot = 5, PLAY_EVENT_PIX_CHANGE = 6 };

typedef void (*library_event)(int event, const char *text);
typedef void (*convert_progress)(int percent);

/* One play clock: the video player or the aac player. */
typedef struct {
    AVFormatContext *fc;
    int video;            /* index of the video stream or -1 */
    int64_t duration;     /* µs */
    int64_t pos;          /* µs from the start */
    int64_t frame;        /* µs of one frame */
    int playing, eof;
    double speed;
    int64_t last;         /* monotonic µs of the last clock advance */
    library_event *cb;
} clock_t_;

typedef struct event_t { library_event *cb; int event; char *text; struct event_t *next; } event_t;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t g_wake = PTHREAD_COND_INITIALIZER;
static pthread_t g_thread;
static int g_running, g_quit;
static library_event g_cb, g_aac_cb;
static event_t *g_head, *g_tail;
static clock_t_ g_player = { NULL, -1, 0, 0, 40000, 0, 0, 1.0, 0, &g_cb };
static clock_t_ g_aac = { NULL, -1, 0, 0, 40000, 0, 0, 1.0, 0, &g_aac_cb };
static double g_volume = 0.5;
static int g_muted;
static uint8_t g_key[32];
static int g_has_key;
static AVFormatContext *g_rec;
static int64_t g_rec_start;

/* libav reports only errors. */
__attribute__((constructor)) static void quiet(void)
{
    av_log_set_level(AV_LOG_ERROR);
}

static int64_t now_us(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (int64_t)ts.tv_sec * 1000000 + ts.tv_nsec / 1000;
}

/* Copies a caller's path with '\' turned into '/'. */
static char *local_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* Queues an event for the event thread; the lock is held. */
static void post(library_event *cb, int event, const char *text)
{
    event_t *e = calloc(1, sizeof(*e));
    e->cb = cb;
    e->event = event;
    e->text = text ? strdup(text) : NULL;
    if (g_tail) g_tail->next = e; else g_head = e;
    g_tail = e;
    pthread_cond_signal(&g_wake);
}

static void drop_events(library_event *cb)
{
    event_t **p = &g_head, *e;
    g_tail = NULL;
    while ((e = *p)) {
        if (e->cb == cb) { *p = e->next; free(e->text); free(e); }
        else { g_tail = e; p = &e->next; }
    }
}

static void post_play(clock_t_ *c)
{
    char text[64];
    if (c == &g_player) {
        snprintf(text, sizeof(text), "<EventPlay PTS=\"%lld\"/>", (long long)c->pos);
        post(c->cb, PLAY_EVENT_PLAY, text);
    }
}

/* Moves a running clock on by the time passed times the speed; at the end it raises EOF. */
static void advance(clock_t_ *c)
{
    int64_t t = now_us();
    if (!c->fc || !c->playing) return;
    c->pos += (int64_t)((t - c->last) * c->speed);
    c->last = t;
    if (c->pos >= c->duration) {
        c->pos = c->duration;
        c->playing = 0;
        c->eof = 1;
        post_play(c);
        post(c->cb, PLAY_EVENT_EOF, NULL);
    } else {
        post_play(c);
    }
}

static void *event_thread(void *arg)
{
    (void)arg;
    pthread_mutex_lock(&g_lock);
    while (!g_quit) {
        struct timespec ts;
        while (g_head) {
            event_t *e = g_head;
            library_event cb = *e->cb;
            g_head = e->next;
            if (!g_head) g_tail = NULL;
            pthread_mutex_unlock(&g_lock);
            if (cb) cb(e->event, e->text);
            free(e->text);
            free(e);
            pthread_mutex_lock(&g_lock);
        }
        clock_gettime(CLOCK_REALTIME, &ts);
        ts.tv_nsec += 200000000;
        if (ts.tv_nsec >= 1000000000) { ts.tv_sec++; ts.tv_nsec -= 1000000000; }
        pthread_cond_timedwait(&g_wake, &g_lock, &ts);
        advance(&g_player);
        advance(&g_aac);
    }
    pthread_mutex_unlock(&g_lock);
    return NULL;
}

/* Starts the event thread if it is not running; the lock is held. */
static void start_thread(void)
{
    if (!g_running) {
        g_quit = 0;
        g_running = pthread_create(&g_thread, NULL, event_thread, NULL) == 0;
    }
}

static void close_clock(clock_t_ *c)
{
    if (c->fc) avformat_close_input(&c->fc);
    c->playing = 0;
    c->eof = 0;
    c->pos = 0;
    c->video = -1;
    drop_events(c->cb);
}

/* Opens the file of a clock; returns 0 or a negative libav error. */
static int open_clock(clock_t_ *c, const char *filename)
{
    char *path = local_path(filename);
    AVFormatContext *fc = NULL;
    int ret = avformat_open_input(&fc, path, NULL, NULL);
    free(path);
    if (ret < 0) return ret;
    if ((ret = avformat_find_stream_info(fc, NULL)) < 0) { avformat_close_input(&fc); return ret; }
    c->fc = fc;
    c->duration = fc->duration != AV_NOPTS_VALUE ? fc->duration : 0;
    c->video = av_find_best_stream(fc, AVMEDIA_TYPE_VIDEO, -1, -1, NULL, 0);
    c->frame = 40000;
    if (c->video >= 0) {
        AVRational r = fc->streams[c->video]->avg_frame_rate;
        if (r.num > 0 && r.den > 0) c->frame = av_rescale(1000000, r.den, r.num);
    }
    c->pos = 0;
    c->playing = 0;
    c->eof = 0;
    return 0;
}

int init(library_event cb)
{
    pthread_mutex_lock(&g_lock);
    g_cb = cb;
    start_thread();
    pthread_mutex_unlock(&g_lock);
    return 0;
}

int deinit(void)
{
    int running;
    pthread_mutex_lock(&g_lock);
    close_clock(&g_player);
    g_cb = NULL;
    running = g_running;
    g_quit = 1;
    g_running = 0;
    pthread_cond_signal(&g_wake);
    pthread_mutex_unlock(&g_lock);
    if (running) pthread_join(g_thread, NULL);
    return 0;
}
/* open, close and pause are also libc's names: the C functions get other names, exported under these. */
int vp_open(const char *filename, void *hwnd) __asm__("open");
int vp_close(void) __asm__("close");
int vp_pause(void) __asm__("pause");

int vp_open(const char *filename, void *hwnd)
{
    int ret;
    (void)hwnd;
    pthread_mutex_lock(&g_lock);
    close_clock(&g_player);
    ret = open_clock(&g_player, filename);
    if (ret == 0) {
        AVFormatContext *fc = g_player.fc;
        int audio = av_find_best_stream(fc, AVMEDIA_TYPE_AUDIO, -1, -1, NULL, 0);
        AVCodecParameters *v = g_player.video >= 0 ? fc->streams[g_player.video]->codecpar : NULL;
        AVCodecParameters *a = audio >= 0 ? fc->streams[audio]->codecpar : NULL;
        char text[512];
        snprintf(text, sizeof(text),
                 "<EventOpen IsSuccess=\"0\" Duration=\"%lld\" IsVideoStream=\"%s\" IsAudioStream=\"%s\" VideoWidth=\"%d\" VideoHeight=\"%d\" VideoFormat=\"%s\" AudioFormat=\"%s\"/>",
                 (long long)((g_player.duration + 500000) / 1000000), v ? "true" : "false", a ? "true" : "false",
                 v ? v->width : 0, v ? v->height : 0, v ? avcodec_get_name(v->codec_id) : "", a ? avcodec_get_name(a->codec_id) : "");
        post(&g_cb, PLAY_EVENT_OPEN, text);
        if (v) {
            snprintf(text, sizeof(text), "<EventPixChange Width=\"%d\" Height=\"%d\"/>", v->width, v->height);
            post(&g_cb, PLAY_EVENT_PIX_CHANGE, text);
        }
    }
    pthread_mutex_unlock(&g_lock);
    return ret;
}

int vp_close(void)
{
    pthread_mutex_lock(&g_lock);
    close_clock(&g_player);
    pthread_mutex_unlock(&g_lock);
    return 0;
}

static int play_clock(clock_t_ *c)
{
    if (!c->fc) return -1;
    if (c->eof) { c->pos = 0; c->eof = 0; }
    c->playing = 1;
    c->last = now_us();
    pthread_cond_signal(&g_wake);
    return 0;
}

int play(void)
{
    int ret;
    pthread_mutex_lock(&g_lock);
    ret = play_clock(&g_player);
    pthread_mutex_unlock(&g_lock);
    return ret;
}

int vp_pause(void)
{
    int ret = -1;
    pthread_mutex_lock(&g_lock);
    if (g_player.fc) {
        advance(&g_player);
        g_player.playing = 0;
        ret = 0;
    }
    pthread_mutex_unlock(&g_lock);
    return ret;
}

/* Shows the next frame and stays paused. */
int step(void)
{
    int ret = -1;
    pthread_mutex_lock(&g_lock);
    if (g_player.fc) {
        advance(&g_player);
        g_player.playing = 0;
        if (!g_player.eof) {
            g_player.pos += g_player.frame;
            if (g_player.pos > g_player.duration) g_player.pos = g_player.duration;
            post_play(&g_player);
        }
        ret = 0;
    }
    pthread_mutex_unlock(&g_lock);
    return ret;
}

int jump(double percent)
{
    int ret = -1;
    pthread_mutex_lock(&g_lock);
    if (g_player.fc && percent >= 0 && percent <= 1) {
        g_player.pos = (int64_t)(percent * g_player.duration);
        g_player.last = now_us();
        g_player.eof = 0;
        post_play(&g_player);
        ret = 0;
    }
    pthread_mutex_unlock(&g_lock);
    return ret;
}

int speed(double percent)
{
    if (percent <= 0) return -1;
    pthread_mutex_lock(&g_lock);
    advance(&g_player);
    g_player.speed = percent;
    pthread_mutex_unlock(&g_lock);
    return 0;
}

double get_volume(void)
{
    return g_volume;
}

int set_volume(double percent)
{
    if (percent < 0 || percent > 1) return -1;
    g_volume = percent;
    return 0;
}

int set_muted(int muted)
{
    g_muted = muted;
    return 0;
}

int update_display(void)
{
    return 0;
}

int set_crtpt_key(const uint8_t *key)
{
    memcpy(g_key, key, sizeof(g_key));
    g_has_key = 1;
    return 0;
}

/* The picture scheme of the stand-in: the bytes xor the key (without a key they stay as they are). */
void mp_jpg_cryption(uint8_t *buf, int len, char isEncryption)
{
    int i;
    (void)isEncryption;
    if (!g_has_key) return;
    for (i = 0; i < len; i++) buf[i] ^= g_key[i % 32];
}

/* Decodes the video frame at the clock's position and writes it as JPEG. */
static int write_snapshot(clock_t_ *c, const char *path, int quality)
{
    AVStream *st = c->fc->streams[c->video];
    const AVCodec *dec = avcodec_find_decoder(st->codecpar->codec_id);
    const AVCodec *enc = avcodec_find_encoder(AV_CODEC_ID_MJPEG);
    AVCodecContext *dc = NULL, *ec = NULL;
    AVPacket *pkt = av_packet_alloc();
    AVFrame *fr = av_frame_alloc(), *got = av_frame_alloc(), *yuv = av_frame_alloc();
    struct SwsContext *sws = NULL;
    int64_t ts = av_rescale_q(c->pos, AV_TIME_BASE_Q, st->time_base) + (st->start_time != AV_NOPTS_VALUE ? st->start_time : 0);
    int have = 0, done = 0, ret = -1;
    FILE *f;

    if (!dec || !enc) goto end;
    dc = avcodec_alloc_context3(dec);
    if (avcodec_parameters_to_context(dc, st->codecpar) < 0 || avcodec_open2(dc, dec, NULL) < 0) goto end;
    av_seek_frame(c->fc, c->video, ts, AVSEEK_FLAG_BACKWARD);
    while (!done) {
        int r = av_read_frame(c->fc, pkt);
        if (r < 0) { avcodec_send_packet(dc, NULL); done = 1; }
        else if (pkt->stream_index == c->video) avcodec_send_packet(dc, pkt);
        av_packet_unref(pkt);
        while (avcodec_receive_frame(dc, fr) >= 0) {
            av_frame_unref(got);
            av_frame_move_ref(got, fr);
            have = 1;
            if (got->best_effort_timestamp != AV_NOPTS_VALUE && got->best_effort_timestamp >= ts) done = 1;
        }
    }
    if (!have) goto end;

    ec = avcodec_alloc_context3(enc);
    ec->width = got->width;
    ec->height = got->height;
    ec->pix_fmt = AV_PIX_FMT_YUVJ420P;
    ec->time_base = (AVRational){ 1, 25 };
    ec->flags |= AV_CODEC_FLAG_QSCALE;
    ec->global_quality = FF_QP2LAMBDA * (2 + (100 - (quality < 0 ? 0 : quality > 100 ? 100 : quality)) * 29 / 100);
    if (avcodec_open2(ec, enc, NULL) < 0) goto end;
    yuv->format = AV_PIX_FMT_YUVJ420P;
    yuv->width = got->width;
    yuv->height = got->height;
    yuv->quality = ec->global_quality;
    if (av_frame_get_buffer(yuv, 0) < 0) goto end;
    sws = sws_getContext(got->width, got->height, got->format, got->width, got->height, AV_PIX_FMT_YUVJ420P, SWS_BILINEAR, NULL, NULL, NULL);
    if (!sws) goto end;
    sws_scale(sws, (const uint8_t *const *)got->data, got->linesize, 0, got->height, yuv->data, yuv->linesize);
    if (avcodec_send_frame(ec, yuv) < 0 || avcodec_receive_packet(ec, pkt) < 0) goto end;
    f = fopen(path, "wb");
    if (f) {
        ret = fwrite(pkt->data, 1, pkt->size, f) == (size_t)pkt->size ? 0 : -1;
        fclose(f);
    }
    av_packet_unref(pkt);
end:
    sws_freeContext(sws);
    avcodec_free_context(&dc);
    avcodec_free_context(&ec);
    av_frame_free(&fr);
    av_frame_free(&got);
    av_frame_free(&yuv);
    av_packet_free(&pkt);
    return ret;
}

int snapshot(const char *filename, int quality)
{
    int ret = -1;
    pthread_mutex_lock(&g_lock);
    if (g_player.fc && g_player.video >= 0) {
        char *path = local_path(filename);
        advance(&g_player);
        ret = write_snapshot(&g_player, path, quality);
        free(path);
        if (ret == 0) post(&g_cb, PLAY_EVENT_Snapshot, filename);
    }
    pthread_mutex_unlock(&g_lock);
    return ret;
}

/* Decoded samples of any format as interleaved signed 16 bit. */
static void to_s16(const AVFrame *fr, int16_t *out)
{
    int ch, i, n = fr->ch_layout.nb_channels;
    int planar = av_sample_fmt_is_planar(fr->format);
    enum AVSampleFormat fmt = av_get_packed_sample_fmt(fr->format);
    for (i = 0; i < fr->nb_samples; i++) {
        for (ch = 0; ch < n; ch++) {
            const uint8_t *d = fr->extended_data[planar ? ch : 0];
            int k = planar ? i : i * n + ch;
            double v;
            switch (fmt) {
            case AV_SAMPLE_FMT_U8: v = (d[k] - 128) / 128.0; break;
            case AV_SAMPLE_FMT_S16: v = ((const int16_t *)d)[k] / 32768.0; break;
            case AV_SAMPLE_FMT_S32: v = ((const int32_t *)d)[k] / 2147483648.0; break;
            case AV_SAMPLE_FMT_FLT: v = ((const float *)d)[k]; break;
            case AV_SAMPLE_FMT_DBL: v = ((const double *)d)[k]; break;
            default: v = 0;
            }
            v = v > 1 ? 1 : v < -1 ? -1 : v;
            out[i * n + ch] = (int16_t)(v * 32767);
        }
    }
}

int convertformat(const char *input, const char *output, int onlyGetWav, convert_progress cb)
{
    char *in = local_path(input), *out = local_path(output);
    AVFormatContext *ic = NULL, *oc = NULL;
    AVCodecContext *dc = NULL;
    AVPacket *pkt = av_packet_alloc();
    AVFrame *fr = av_frame_alloc();
    int *map = NULL, audio = -1, ret, i, last = -1;
    int64_t samples = 0;

    if ((ret = avformat_open_input(&ic, in, NULL, NULL)) < 0) goto end;
    if ((ret = avformat_find_stream_info(ic, NULL)) < 0) goto end;
    if ((ret = avformat_alloc_output_context2(&oc, NULL, onlyGetWav ? "wav" : NULL, out)) < 0) goto end;
    if (onlyGetWav) {
        const AVCodec *dec;
        AVStream *os;
        if ((audio = ret = av_find_best_stream(ic, AVMEDIA_TYPE_AUDIO, -1, -1, &dec, 0)) < 0) goto end;
        dc = avcodec_alloc_context3(dec);
        if ((ret = avcodec_parameters_to_context(dc, ic->streams[audio]->codecpar)) < 0 || (ret = avcodec_open2(dc, dec, NULL)) < 0) goto end;
        os = avformat_new_stream(oc, NULL);
        os->codecpar->codec_type = AVMEDIA_TYPE_AUDIO;
        os->codecpar->codec_id = AV_CODEC_ID_PCM_S16LE;
        os->codecpar->sample_rate = dc->sample_rate;
        av_channel_layout_default(&os->codecpar->ch_layout, dc->ch_layout.nb_channels);
        os->codecpar->bits_per_coded_sample = 16;
        os->codecpar->block_align = 2 * dc->ch_layout.nb_channels;
        os->codecpar->bit_rate = 16LL * dc->sample_rate * dc->ch_layout.nb_channels;
        os->time_base = (AVRational){ 1, dc->sample_rate };
    } else {
        map = calloc(ic->nb_streams, sizeof(int));
        for (i = 0; i < (int)ic->nb_streams; i++) {
            AVStream *os = avformat_new_stream(oc, NULL);
            avcodec_parameters_copy(os->codecpar, ic->streams[i]->codecpar);
            os->codecpar->codec_tag = 0;
            os->time_base = ic->streams[i]->time_base;
            map[i] = os->index;
        }
    }
    if (!(oc->oformat->flags & AVFMT_NOFILE) && (ret = avio_open(&oc->pb, out, AVIO_FLAG_WRITE)) < 0) goto end;
    if ((ret = avformat_write_header(oc, NULL)) < 0) goto end;
    while (av_read_frame(ic, pkt) >= 0) {
        AVStream *is = ic->streams[pkt->stream_index];
        if (pkt->pts != AV_NOPTS_VALUE && ic->duration > 0 && cb) {
            int percent = (int)(100 * av_rescale_q(pkt->pts, is->time_base, AV_TIME_BASE_Q) / ic->duration);
            if (percent != last && percent >= 0 && percent < 100) cb(last = percent);
        }
        if (!onlyGetWav) {
            AVStream *os = oc->streams[map[pkt->stream_index]];
            av_packet_rescale_ts(pkt, is->time_base, os->time_base);
            pkt->stream_index = os->index;
            pkt->pos = -1;
            av_interleaved_write_frame(oc, pkt);
        } else if (pkt->stream_index == audio && avcodec_send_packet(dc, pkt) >= 0) {
            while (avcodec_receive_frame(dc, fr) >= 0) {
                AVPacket *o = av_packet_alloc();
                av_new_packet(o, fr->nb_samples * 2 * fr->ch_layout.nb_channels);
                to_s16(fr, (int16_t *)o->data);
                o->pts = o->dts = samples;
                o->duration = fr->nb_samples;
                av_packet_rescale_ts(o, (AVRational){ 1, dc->sample_rate }, oc->streams[0]->time_base);
                samples += fr->nb_samples;
                av_interleaved_write_frame(oc, o);
                av_packet_free(&o);
            }
        }
        av_packet_unref(pkt);
    }
    ret = av_write_trailer(oc);
    if (cb && ret == 0) cb(100);
end:
    if (oc && !(oc->oformat->flags & AVFMT_NOFILE)) avio_closep(&oc->pb);
    avformat_free_context(oc);
    avformat_close_input(&ic);
    avcodec_free_context(&dc);
    av_frame_free(&fr);
    av_packet_free(&pkt);
    free(map);
    free(in);
    free(out);
    return ret;
}

int init_aac(library_event cb)
{
    pthread_mutex_lock(&g_lock);
    g_aac_cb = cb;
    start_thread();
    pthread_mutex_unlock(&g_lock);
    return 0;
}

/* Opens a sound file and plays it at once: PLAY, then EOF at its end. */
int open_aac(const char *filename, void *userdata)
{
    int ret;
    (void)userdata;
    pthread_mutex_lock(&g_lock);
    start_thread();
    close_clock(&g_aac);
    ret = open_clock(&g_aac, filename);
    if (ret == 0) {
        play_clock(&g_aac);
        post(g_aac.cb, PLAY_EVENT_PLAY, NULL);
    }
    pthread_mutex_unlock(&g_lock);
    return ret;
}

int close_aac(void)
{
    pthread_mutex_lock(&g_lock);
    if (g_aac.fc) {
        close_clock(&g_aac);
        post(g_aac.cb, PLAY_EVENT_CLOSE, NULL);
    }
    pthread_mutex_unlock(&g_lock);
    return 0;
}

/* Starts recording: the file is written at stop, with silence as long as the recording. */
int aac_record_start(const char *filename)
{
    char *path = local_path(filename);
    int ret;
    pthread_mutex_lock(&g_lock);
    if (g_rec) { avformat_free_context(g_rec); g_rec = NULL; }
    ret = avformat_alloc_output_context2(&g_rec, NULL, "adts", path);
    if (ret >= 0) g_rec_start = now_us();
    pthread_mutex_unlock(&g_lock);
    free(path);
    return ret < 0 ? ret : 0;
}

int aac_record_stop(void)
{
    const AVCodec *enc = avcodec_find_encoder(AV_CODEC_ID_AAC);
    AVCodecContext *ec = NULL;
    AVPacket *pkt = av_packet_alloc();
    AVFrame *fr = av_frame_alloc();
    AVStream *st;
    int64_t total, done = 0;
    int ret = -1;

    pthread_mutex_lock(&g_lock);
    if (!g_rec || !enc) goto end;
    total = (now_us() - g_rec_start) * 16000 / 1000000;
    ec = avcodec_alloc_context3(enc);
    ec->sample_rate = 16000;
    ec->sample_fmt = AV_SAMPLE_FMT_FLTP;
    av_channel_layout_default(&ec->ch_layout, 1);
    ec->bit_rate = 32000;
    ec->time_base = (AVRational){ 1, 16000 };
    if ((ret = avcodec_open2(ec, enc, NULL)) < 0) goto end;
    st = avformat_new_stream(g_rec, NULL);
    avcodec_parameters_from_context(st->codecpar, ec);
    st->time_base = ec->time_base;
    if ((ret = avio_open(&g_rec->pb, g_rec->url, AVIO_FLAG_WRITE)) < 0) goto end;
    if ((ret = avformat_write_header(g_rec, NULL)) < 0) goto end;
    fr->format = AV_SAMPLE_FMT_FLTP;
    fr->nb_samples = ec->frame_size;
    fr->sample_rate = 16000;
    av_channel_layout_default(&fr->ch_layout, 1);
    av_frame_get_buffer(fr, 0);
    for (;;) {
        int flush = done >= total;
        if (!flush) {
            av_frame_make_writable(fr);
            av_samples_set_silence(fr->extended_data, 0, fr->nb_samples, 1, AV_SAMPLE_FMT_FLTP);
            fr->pts = done;
            done += fr->nb_samples;
        }
        avcodec_send_frame(ec, flush ? NULL : fr);
        while (avcodec_receive_packet(ec, pkt) >= 0) {
            av_packet_rescale_ts(pkt, ec->time_base, st->time_base);
            pkt->stream_index = st->index;
            av_interleaved_write_frame(g_rec, pkt);
        }
        if (flush) break;
    }
    ret = av_write_trailer(g_rec);
    avio_closep(&g_rec->pb);
end:
    if (g_rec) { avformat_free_context(g_rec); g_rec = NULL; }
    pthread_mutex_unlock(&g_lock);
    avcodec_free_context(&ec);
    av_frame_free(&fr);
    av_packet_free(&pkt);
    return ret < 0 ? ret : 0;
}
