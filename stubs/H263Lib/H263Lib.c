/* Stand-in for the H.263 decoder DLL that WebcamTex imports (H263Init, H263Decompress): it hands
 * each picture to Debian's libavcodec and writes the picture out as Unity's SetPixels takes it. */
#include <libavcodec/avcodec.h>
#include <libavutil/frame.h>

static AVCodecContext *context;
static AVPacket *packet;
static AVFrame *frame;
static int outWidth, outHeight;

void H263Init(int width, int height)
{
	const AVCodec *codec = avcodec_find_decoder(AV_CODEC_ID_H263);
	if (context)
		avcodec_free_context(&context);
	if (!packet)
		packet = av_packet_alloc();
	if (!frame)
		frame = av_frame_alloc();
	context = avcodec_alloc_context3(codec);
	context->flags |= AV_CODEC_FLAG_LOW_DELAY;
	avcodec_open2(context, codec, NULL);
	outWidth = width;
	outHeight = height;
}

static unsigned char clamp(int v)
{
	return v < 0 ? 0 : v > 255 ? 255 : v;
}

/* Decodes one picture into outdata, 3 bytes a pixel (blue, green, red), rows bottom-up.
 * Returns 1 when a picture came out, 0 otherwise. */
int H263Decompress(unsigned char *cdata, int count, unsigned char *outdata, int ocount)
{
	int x, y, got = 0;
	if (!context)
		return 0;
	packet->data = cdata;
	packet->size = count;
	if (avcodec_send_packet(context, packet) < 0)
		return 0;
	while (avcodec_receive_frame(context, frame) == 0) {
		int w = frame->width < outWidth ? frame->width : outWidth;
		int h = frame->height < outHeight ? frame->height : outHeight;
		if (frame->format != AV_PIX_FMT_YUV420P || outWidth * outHeight * 3 > ocount)
			continue;
		for (y = 0; y < h; y++) {
			unsigned char *row = outdata + (size_t)(outHeight - 1 - y) * outWidth * 3;
			const unsigned char *ly = frame->data[0] + y * frame->linesize[0];
			const unsigned char *lu = frame->data[1] + (y / 2) * frame->linesize[1];
			const unsigned char *lv = frame->data[2] + (y / 2) * frame->linesize[2];
			for (x = 0; x < w; x++) {
				/* BT.601, limited range */
				int c = 298 * (ly[x] - 16), d = lu[x / 2] - 128, e = lv[x / 2] - 128;
				row[x * 3] = clamp((c + 516 * d + 128) >> 8);
				row[x * 3 + 1] = clamp((c - 100 * d - 208 * e + 128) >> 8);
				row[x * 3 + 2] = clamp((c + 409 * e + 128) >> 8);
			}
		}
		got = 1;
	}
	return got;
}
