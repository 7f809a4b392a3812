/*
 * Stand-in for the fingerprint reader and its native library (libARAFPSCAN.so), which can't be
 * had here. It is not the maker's code: it simulates one reader at index 0, whose finger is the
 * 8-bit binary PGM (P5) file of 256 x 360 pixels named by the environment variable
 * TRUSTFINGER_FINGER, read anew at every capture. Return codes are the SDK's TrustFingerErrorCode
 * values. Features are block orientation fields of the last capture; one byte a block holds the
 * ridge direction in degrees (0-179), or NO_RIDGE.
 */
#include <ctype.h>
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum
{
    OK = 0, LIVE_CAPTURE_NOT_OPEN = 11, DEVICE_NOT_EXIST = -100, INIT_NOT_CALLED = -102,
    DEVICE_NOT_OPEN = -103, CAPTURE_FAIL = -112, TIMEOUT = -113, SDK_ALREADY_INITED = -115,
    NO_FINGER = -132, WSQ_NOT_SUPPORT = -201, EXTRACT_FEATURE_FAIL = -221,
    GENERALIZE_TEMPLATE_FAIL = -222, VERIFY_FAIL = -230, ARGUMENT_ERROR = -900, NOT_SUPPORTED = -902
};

#define WIDTH 256
#define HEIGHT 360
#define PIXELS (WIDTH * HEIGHT)
#define BMP_HEADER 1078
#define RECORD_HEADER 50
#define FEATURE_SIZE 512       /* plain feature: 16 x 32 blocks of 16 x 11 pixels */
#define RECORD_BLOCKS 256      /* ISO and ANSI templates: 16 x 16 blocks of 16 x 22 pixels */
#define ISO_TEMPLATE_HEADER 24
#define ANSI_TEMPLATE_HEADER 26
#define NO_RIDGE 255
#define MIN_CONTRAST 8.0       /* grey-level standard deviation below which there is no finger */
#define SAME_DIRECTION 15      /* degrees two blocks may differ by and still agree */
#define MERGE_SIMILARITY 50    /* least similarity of the three features GeneralizeTemplate merges */

typedef struct
{
    char serialNumber[32], manufacturer[32], productName[64], productModel[32];
    char firmwareVersion[32], hardwareVersion[32];
    int32_t imagePixelWidth, imagePixelHeight, resolution;
    uint16_t deviceId;
    uint8_t isUSBSupported, isUARTSupported, isSPISupported, isLedSupported;
} DeviceDescription;

static int initialized;
static char algorithmContext; /* its address is the handle CreateAlgorithmContext gives */
static struct
{
    int open, live, lfd, led[2], hasFinger; /* hasFinger: the last capture has contrast enough */
    unsigned char image[PIXELS]; /* the last capture */
} reader;

static int CheckReader(void *handle)
{
    if (!initialized)
        return INIT_NOT_CALLED;
    return handle == (void *)&reader && reader.open ? OK : DEVICE_NOT_OPEN;
}

static void Put32(unsigned char *p, uint32_t v) { p[0] = v; p[1] = v >> 8; p[2] = v >> 16; p[3] = v >> 24; }
static void Put16BE(unsigned char *p, unsigned v) { p[0] = v >> 8; p[1] = v; }
static void Put32BE(unsigned char *p, uint32_t v) { Put16BE(p, v >> 16); Put16BE(p + 2, v); }
static uint32_t Get32BE(const unsigned char *p) { return (uint32_t)p[0] << 24 | p[1] << 16 | p[2] << 8 | p[3]; }

static double Contrast(const unsigned char *pixels, int count)
{
    double sum = 0, squares = 0;
    for (int i = 0; i < count; i++)
    {
        sum += pixels[i];
        squares += (double)pixels[i] * pixels[i];
    }
    double mean = sum / count;
    return sqrt(fmax(0, squares / count - mean * mean));
}

/* The next number of a PGM header, after white space and comments; -1 if there is none. */
static int PgmNumber(FILE *file)
{
    int c = fgetc(file), n = 0;
    while (c == '#' || isspace(c))
    {
        if (c == '#')
            while (c != '\n' && c != EOF)
                c = fgetc(file);
        c = fgetc(file);
    }
    if (!isdigit(c))
        return -1;
    for (; isdigit(c); c = fgetc(file))
        n = n * 10 + c - '0';
    return n; /* the one white-space byte after the number is read too */
}

/* Reads the finger into reader.image: Timeout when there is no finger file, NoFinger when the
 * image has almost no contrast. */
static int Capture(void *handle)
{
    int code = CheckReader(handle);
    if (code != OK)
        return code;
    const char *path = getenv("TRUSTFINGER_FINGER");
    FILE *file = path ? fopen(path, "rb") : NULL;
    if (!file)
        return TIMEOUT;
    int ok = fgetc(file) == 'P' && fgetc(file) == '5' && PgmNumber(file) == WIDTH && PgmNumber(file) == HEIGHT
        && PgmNumber(file) == 255 && fread(reader.image, 1, PIXELS, file) == PIXELS;
    fclose(file);
    reader.hasFinger = ok && Contrast(reader.image, PIXELS) >= MIN_CONTRAST;
    if (!ok)
        return CAPTURE_FAIL;
    return reader.hasFinger ? OK : NO_FINGER;
}

static void WriteBitmap(unsigned char *bmp)
{
    memset(bmp, 0, BMP_HEADER);
    bmp[0] = 'B';
    bmp[1] = 'M';
    Put32(bmp + 2, BMP_HEADER + PIXELS);
    Put32(bmp + 10, BMP_HEADER);
    Put32(bmp + 14, 40);
    Put32(bmp + 18, WIDTH);
    Put32(bmp + 22, HEIGHT);
    bmp[26] = 1;
    bmp[28] = 8;
    Put32(bmp + 34, PIXELS);
    Put32(bmp + 38, 19685); /* 500 dpi in pixels a metre */
    Put32(bmp + 42, 19685);
    Put32(bmp + 46, 256);
    for (int i = 0; i < 256; i++)
        memset(bmp + 54 + 4 * i, i, 3);
    for (int y = 0; y < HEIGHT; y++)
        memcpy(bmp + BMP_HEADER + (HEIGHT - 1 - y) * WIDTH, reader.image + y * WIDTH, WIDTH);
}

/* An ISO or ANSI finger image record: a 50-byte header and the pixels. */
static int CaptureRecord(void *handle, int position, int compression, unsigned char *record, int *length)
{
    int code = CheckReader(handle);
    if (code != OK)
        return code;
    if (compression != 0)
        return compression == 2 ? WSQ_NOT_SUPPORT : NOT_SUPPORTED;
    code = Capture(handle);
    if (code != OK && code != NO_FINGER)
        return code;
    memset(record, 0, RECORD_HEADER);
    memcpy(record, "FIR\0" "010", 8);
    Put32BE(record + 8, RECORD_HEADER + PIXELS);
    record[12] = position;
    record[13] = compression;
    Put16BE(record + 14, WIDTH);
    Put16BE(record + 16, HEIGHT);
    Put16BE(record + 18, 500);
    memcpy(record + RECORD_HEADER, reader.image, PIXELS);
    *length = RECORD_HEADER + PIXELS;
    return code;
}

/* The ridge direction of each block of a columns x rows grid over the last capture, from the
 * pixels' gradients; NO_RIDGE where the gradients have no common direction. */
static void OrientationField(unsigned char *field, int columns, int rows)
{
    int blockWidth = WIDTH / columns, blockHeight = HEIGHT / rows;
    for (int row = 0; row < rows; row++)
        for (int column = 0; column < columns; column++)
        {
            double xx = 0, yy = 0, xy = 0;
            for (int y = row * blockHeight; y < (row + 1) * blockHeight; y++)
                for (int x = column * blockWidth; x < (column + 1) * blockWidth; x++)
                {
                    const unsigned char *p = reader.image + y * WIDTH + x;
                    double gx = x > 0 && x < WIDTH - 1 ? p[1] - p[-1] : 0;
                    double gy = y > 0 && y < HEIGHT - 1 ? p[WIDTH] - p[-WIDTH] : 0;
                    xx += gx * gx;
                    yy += gy * gy;
                    xy += gx * gy;
                }
            double strength = hypot(xx - yy, 2 * xy);
            int degrees = (int)lround(atan2(2 * xy, xx - yy) * 90 / M_PI + 270) % 180;
            field[row * columns + column] = strength > 0.5 * (xx + yy) && xx + yy > 0 ? degrees : NO_RIDGE;
        }
}

static int CheckFeature(void *handle)
{
    int code = CheckReader(handle);
    if (code != OK)
        return code;
    return reader.hasFinger ? OK : EXTRACT_FEATURE_FAIL;
}

/* An ISO or ANSI template: a header starting FMR\0 with the whole length, then the field. */
static int ExtractRecord(void *handle, int position, unsigned char *feature, int header)
{
    int code = CheckFeature(handle);
    if (code != OK)
        return code;
    memset(feature, 0, header);
    memcpy(feature, "FMR\0" " 20", 8);
    Put32BE(feature + 8, header + RECORD_BLOCKS);
    feature[12] = position;
    OrientationField(feature + header, 16, 16);
    return OK;
}

/* The field of a template and its size in blocks. */
static const unsigned char *Field(const unsigned char *feature, int *blocks)
{
    if (memcmp(feature, "FMR", 4) != 0)
    {
        *blocks = FEATURE_SIZE;
        return feature;
    }
    *blocks = RECORD_BLOCKS;
    return feature + Get32BE(feature + 8) - RECORD_BLOCKS;
}

static int DirectionDifference(int a, int b)
{
    int d = abs(a - b);
    return d < 180 - d ? d : 180 - d;
}

/* Share 0-100 of the blocks with a ridge in either field whose directions agree in both; -1 when
 * the templates are of different kinds. */
static int Similarity(const unsigned char *source, const unsigned char *target)
{
    int sourceBlocks, targetBlocks, ridged = 0, agreeing = 0;
    const unsigned char *a = Field(source, &sourceBlocks), *b = Field(target, &targetBlocks);
    if (sourceBlocks != targetBlocks)
        return -1;
    for (int i = 0; i < sourceBlocks; i++)
    {
        if (a[i] == NO_RIDGE && b[i] == NO_RIDGE)
            continue;
        ridged++;
        agreeing += a[i] != NO_RIDGE && b[i] != NO_RIDGE && DirectionDifference(a[i], b[i]) <= SAME_DIRECTION;
    }
    return ridged ? 100 * agreeing / ridged : 0;
}

int ARAFPSCAN_GlobalInit(void)
{
    if (initialized)
        return SDK_ALREADY_INITED;
    initialized = 1;
    return OK;
}

int ARAFPSCAN_GlobalFree(void)
{
    if (!initialized)
        return INIT_NOT_CALLED;
    initialized = 0;
    memset(&reader, 0, sizeof reader);
    return OK;
}

int ARAFPSCAN_GetDeviceCount(int *count)
{
    if (!initialized)
        return INIT_NOT_CALLED;
    *count = 1;
    return OK;
}

int ARAFPSCAN_GetDeviceDescription(int deviceIndex, DeviceDescription *description)
{
    if (!initialized)
        return INIT_NOT_CALLED;
    if (deviceIndex != 0)
        return DEVICE_NOT_EXIST;
    DeviceDescription simulated = { "SIM0000000001", "Simulated reader", "Fingerprint reader stand-in",
        "SIM-1", "1.0.0", "1.0", WIDTH, HEIGHT, 500, 0x0001, 1, 0, 0, 1 };
    *description = simulated;
    return OK;
}

int ARAFPSCAN_OpenDevice(void **handle, int deviceIndex)
{
    if (!initialized)
        return INIT_NOT_CALLED;
    if (deviceIndex < 0)
        return ARGUMENT_ERROR;
    if (deviceIndex != 0)
        return DEVICE_NOT_EXIST;
    reader.open = 1;
    *handle = &reader;
    return OK;
}

int ARAFPSCAN_CloseDevice(void **handle)
{
    int code = CheckReader(*handle);
    if (code != OK)
        return code;
    reader.open = reader.live = 0;
    *handle = NULL;
    return OK;
}

int ARAFPSCAN_EnableLFD(void *handle, int enable, int level)
{
    int code = CheckReader(handle);
    if (code != OK)
        return code;
    if (level != 0 && level != 1)
        return ARGUMENT_ERROR;
    reader.lfd = enable;
    return OK;
}

int ARAFPSCAN_CaptureRawData(void *handle, int timeout, unsigned char *raw)
{
    int code = Capture(handle);
    if (code == OK || code == NO_FINGER)
        memcpy(raw, reader.image, PIXELS);
    return code;
}

int ARAFPSCAN_CaptureBitmapData(void *handle, int timeout, unsigned char *bmp)
{
    int code = Capture(handle);
    if (code == OK || code == NO_FINGER)
        WriteBitmap(bmp);
    return code;
}

int ARAFPSCAN_CaptureISOData(void *handle, int timeout, int position, int compression, unsigned char *iso, int *length)
{
    return CaptureRecord(handle, position, compression, iso, length);
}

int ARAFPSCAN_CaptureANSIData(void *handle, int timeout, int position, int compression, unsigned char *ansi, int *length)
{
    return CaptureRecord(handle, position, compression, ansi, length);
}

int ARAFPSCAN_ExtractFeature(void *handle, int position, unsigned char *feature)
{
    int code = CheckFeature(handle);
    if (code == OK)
        OrientationField(feature, 16, 32);
    return code;
}

int ARAFPSCAN_ExtractISOFeature(void *handle, int position, unsigned char *feature)
{
    return ExtractRecord(handle, position, feature, ISO_TEMPLATE_HEADER);
}

int ARAFPSCAN_ExtractANSIFeature(void *handle, int position, unsigned char *feature)
{
    return ExtractRecord(handle, position, feature, ANSI_TEMPLATE_HEADER);
}

int ARAFPSCAN_GetISOFeatureLength(const unsigned char *feature, int *length)
{
    if (!initialized)
        return INIT_NOT_CALLED;
    if (memcmp(feature, "FMR", 4) != 0)
        return ARGUMENT_ERROR;
    *length = Get32BE(feature + 8);
    return OK;
}

int ARAFPSCAN_GetANSIFeatureLength(const unsigned char *feature, int *length)
{
    return ARAFPSCAN_GetISOFeatureLength(feature, length);
}

/* Merges three plain features of one finger: each block's direction is the mean of the features
 * that have a ridge there, if two or three do. */
int ARAFPSCAN_GeneralizeTemplate(void *handle, const unsigned char *feature1, const unsigned char *feature2,
    const unsigned char *feature3, unsigned char *template)
{
    int code = CheckReader(handle);
    if (code != OK)
        return code;
    const unsigned char *features[] = { feature1, feature2, feature3 };
    if (Similarity(feature1, feature2) < MERGE_SIMILARITY || Similarity(feature1, feature3) < MERGE_SIMILARITY
        || Similarity(feature2, feature3) < MERGE_SIMILARITY)
        return GENERALIZE_TEMPLATE_FAIL;
    for (int i = 0; i < FEATURE_SIZE; i++)
    {
        double x = 0, y = 0;
        int ridged = 0;
        for (int f = 0; f < 3; f++)
            if (features[f][i] != NO_RIDGE)
            {
                /* directions repeat every 180 degrees, so they are averaged as doubled angles */
                x += cos(features[f][i] * M_PI / 90);
                y += sin(features[f][i] * M_PI / 90);
                ridged++;
            }
        template[i] = ridged < 2 ? NO_RIDGE : (int)lround(atan2(y, x) * 90 / M_PI + 180) % 180;
    }
    return OK;
}

int ARAFPSCAN_CreateAlgorithmContext(void **handle)
{
    if (!initialized)
        return INIT_NOT_CALLED;
    *handle = &algorithmContext;
    return OK;
}

int ARAFPSCAN_DestroyAlgorithmContext(void **handle)
{
    if (!initialized)
        return INIT_NOT_CALLED;
    if (*handle != &algorithmContext)
        return ARGUMENT_ERROR;
    *handle = NULL;
    return OK;
}

/* Levels 1-5; the similarity a match needs rises from 40 to 80. */
int ARAFPSCAN_Verify(void *handle, int level, const unsigned char *source, const unsigned char *target,
    int *similarity, int *isMatch)
{
    int code = handle == (void *)&algorithmContext && initialized ? OK : CheckReader(handle);
    if (code != OK)
        return code;
    int score = Similarity(source, target);
    if (level < 1 || level > 5 || score < 0)
        return ARGUMENT_ERROR;
    *similarity = score;
    *isMatch = score >= 30 + 10 * level;
    return *isMatch ? OK : VERIFY_FAIL;
}

int ARAFPSCAN_ImgQuality(int width, int height, const unsigned char *raw, unsigned char *quality)
{
    if (!initialized)
        return INIT_NOT_CALLED;
    if (width <= 0 || height <= 0)
        return ARGUMENT_ERROR;
    *quality = (unsigned char)fmin(100, Contrast(raw, width * height) * 100 / 64);
    return OK;
}

int ARAFPSCAN_GetLedStatus(void *handle, int index, int *status)
{
    int code = CheckReader(handle);
    if (code != OK)
        return code;
    if (index != 0 && index != 1)
        return ARGUMENT_ERROR;
    *status = reader.led[index];
    return OK;
}

/* LED 0 is the green one, 1 the red one; status 1 is on, 0 off. */
int ARAFPSCAN_SetLedStatus(void *handle, int index, int status)
{
    int code = CheckReader(handle);
    if (code != OK)
        return code;
    if ((index != 0 && index != 1) || (status != 0 && status != 1))
        return ARGUMENT_ERROR;
    reader.led[index] = status;
    return OK;
}

int ARAFPSCAN_BeginLiveCapture(void *handle)
{
    int code = CheckReader(handle);
    if (code == OK)
        reader.live = 1;
    return code;
}

int ARAFPSCAN_LiveCaptureRawData(void *handle, unsigned char *raw)
{
    int code = CheckReader(handle);
    if (code != OK)
        return code;
    return reader.live ? ARAFPSCAN_CaptureRawData(handle, 0, raw) : LIVE_CAPTURE_NOT_OPEN;
}

int ARAFPSCAN_LiveCaptureBitmap(void *handle, unsigned char *bmp)
{
    int code = CheckReader(handle);
    if (code != OK)
        return code;
    return reader.live ? ARAFPSCAN_CaptureBitmapData(handle, 0, bmp) : LIVE_CAPTURE_NOT_OPEN;
}

int ARAFPSCAN_EndLiveCapture(void *handle)
{
    int code = CheckReader(handle);
    if (code == OK)
        reader.live = 0;
    return code;
}
