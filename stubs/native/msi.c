/*
 * Stands in for Windows msi.dll: only MsiEnumRelatedProducts and MsiGetProductInfo, the two
 * functions 005's WindowsServices.MSI imports.
 *
 * The installed products are the lines of $WINDOWS_STANDIN/InstalledProducts.txt, one product a
 * line, four fields separated by tabs (UTF-8):
 *   <upgrade code>\t<product code>\t<version>\t<install location>
 * e.g. {E939FEA0-92A5-47C2-81A7-96E3A110FB71}\t{0D7A6B42-0000-4000-8000-000000000001}\t2.2.0.503\t/opt/Print Utility
 * Codes compare ignoring case. MsiGetProductInfo answers the properties VersionString (the
 * version field) and InstallLocation (the last field). A missing file means nothing installed.
 *
 * MsiEnumRelatedProducts is imported with CharSet.Auto, which Mono on Linux passes as UTF-8;
 * MsiGetProductInfo with CharSet.Unicode, passed as UTF-16 (16-bit characters).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_SUCCESS 0
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_UNKNOWN_PRODUCT 1605
#define ERROR_UNKNOWN_PROPERTY 1608

enum { UPGRADE_CODE, PRODUCT_CODE, VERSION, INSTALL_LOCATION, FIELDS };

/* Reads the next product line into line and splits it into its fields; 0 at the end. */
static int next_product(FILE *f, char *line, size_t size, char *fields[FIELDS])
{
	while (fgets(line, (int)size, f)) {
		int i;
		char *p = line;
		line[strcspn(line, "\r\n")] = 0;
		for (i = 0; i < FIELDS; i++) {
			fields[i] = p;
			p += strcspn(p, "\t");
			if (*p)
				*p++ = 0;
		}
		if (*fields[UPGRADE_CODE])
			return 1;
	}
	return 0;
}

static FILE *open_products(void)
{
	char path[4096];
	const char *standin = getenv("WINDOWS_STANDIN");

	if (!standin)
		return NULL;
	snprintf(path, sizeof path, "%s/InstalledProducts.txt", standin);
	return fopen(path, "r");
}

unsigned int MsiEnumRelatedProducts(const char *upgradeCode, int reserved, int productIndex, char *productBuf)
{
	char line[4096], *fields[FIELDS];
	FILE *f = open_products();
	int index = 0;

	if (!f)
		return ERROR_NO_MORE_ITEMS;
	while (next_product(f, line, sizeof line, fields)) {
		if (strcasecmp(fields[UPGRADE_CODE], upgradeCode) == 0 && index++ == productIndex) {
			/* The buffer holds 39 characters, a GUID's text with its terminator. */
			snprintf(productBuf, 39, "%s", fields[PRODUCT_CODE]);
			fclose(f);
			return ERROR_SUCCESS;
		}
	}
	fclose(f);
	return ERROR_NO_MORE_ITEMS;
}

/* UTF-16 text of ASCII codes and names, narrowed for comparing. */
static void narrow(const uint16_t *wide, char *out, size_t size)
{
	size_t i;
	for (i = 0; wide[i] && i + 1 < size; i++)
		out[i] = wide[i] < 128 ? (char)wide[i] : '?';
	out[i] = 0;
}

/* UTF-8 to UTF-16; returns the count of 16-bit characters, writing at most size of them. */
static int widen(const char *text, uint16_t *out, int size)
{
	const unsigned char *s = (const unsigned char *)text;
	int count = 0;

	while (*s) {
		uint32_t c;
		if (*s < 0x80) {
			c = *s++;
		} else if ((*s & 0xE0) == 0xC0) {
			c = (*s++ & 0x1F) << 6;
			c |= *s ? (*s++ & 0x3F) : 0;
		} else if ((*s & 0xF0) == 0xE0) {
			c = (*s++ & 0x0F) << 12;
			c |= *s ? (*s++ & 0x3F) << 6 : 0;
			c |= *s ? (*s++ & 0x3F) : 0;
		} else {
			c = (*s++ & 0x07) << 18;
			c |= *s ? (*s++ & 0x3F) << 12 : 0;
			c |= *s ? (*s++ & 0x3F) << 6 : 0;
			c |= *s ? (*s++ & 0x3F) : 0;
		}
		if (c >= 0x10000) {
			if (out && count + 1 < size) {
				out[count] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
				out[count + 1] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF));
			}
			count += 2;
		} else {
			if (out && count < size)
				out[count] = (uint16_t)c;
			count++;
		}
	}
	return count;
}

int MsiGetProductInfo(const uint16_t *product, const uint16_t *property, uint16_t *valueBuf, int *valueLength)
{
	char productCode[64], propertyName[64], line[4096], *fields[FIELDS];
	const char *value = NULL;
	FILE *f = open_products();
	int length;

	narrow(product, productCode, sizeof productCode);
	narrow(property, propertyName, sizeof propertyName);
	while (f && next_product(f, line, sizeof line, fields)) {
		if (strcasecmp(fields[PRODUCT_CODE], productCode) == 0) {
			value = "";
			break;
		}
	}
	if (!value) {
		if (f)
			fclose(f);
		return ERROR_UNKNOWN_PRODUCT;
	}
	fclose(f);
	if (strcmp(propertyName, "VersionString") == 0)
		value = fields[VERSION];
	else if (strcmp(propertyName, "InstallLocation") == 0)
		value = fields[INSTALL_LOCATION];
	else
		return ERROR_UNKNOWN_PROPERTY;

	/* *valueLength goes in as the buffer's size in characters and comes out as the value's length. */
	length = widen(value, NULL, 0);
	if (*valueLength <= length) {
		*valueLength = length;
		return ERROR_MORE_DATA;
	}
	widen(value, valueBuf, length);
	valueBuf[length] = 0;
	*valueLength = length;
	return ERROR_SUCCESS;
}
