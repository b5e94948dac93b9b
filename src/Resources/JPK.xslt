<?xml version="1.0" encoding="UTF-8"?>
<!-- Docelowe przekształcenie JPK: wynik wstępnego przekształcenia w przestrzeni nazw wzoru.
     JPK_VAT w wersji 2 ma przestrzeń nazw wzoru z 2016-10-26. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="UTF-8" indent="yes"/>

  <xsl:variable name="ns">
    <xsl:choose>
      <xsl:when test="/JPK/Naglowek/KodFormularza = 'JPK_VAT' and /JPK/Naglowek/WariantFormularza = '2'">http://jpk.mf.gov.pl/wzor/2016/10/26/10261/</xsl:when>
      <xsl:otherwise>urn:eDeklaracjeKlasyka:jpk</xsl:otherwise>
    </xsl:choose>
  </xsl:variable>

  <xsl:template match="*">
    <xsl:element name="{local-name()}" namespace="{$ns}">
      <xsl:apply-templates/>
    </xsl:element>
  </xsl:template>
</xsl:stylesheet>
